using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace Radiology.Tests
{
    public class ScheduleTests
    {
        const string Day = "15/01/2030";
        readonly TestDatabase db;
        readonly SiteDomain site;

        // Two machines on 15/01/2030: CT01 in 15-minute slots with a block at 09:15 and a break at 09:30, MR01 in 30-minute slots.
        public ScheduleTests()
        {
            string siteFolder = SiteCopy.Make();
            db = new TestDatabase(Path.Combine(siteFolder, "App_Data"));
            site = SiteDomain.Open(siteFolder);
            db.Execute(@"
                INSERT INTO Machines VALUES ('CT01', 'CT SCANNER', 'R', 'H1'), ('MR01', 'mri room', 'R', 'H1');
                INSERT INTO MachineSchedules (MachineCode, FromDate, ToDate, FromTime, ToTime, SlotDuation, ISBREAK, BreakStartTime, BreakEndTime) VALUES
                    ('CT01', '2030-01-15', '2030-01-15', '09:00', '10:00', 15, 'Y', '09:30', '09:45'),
                    ('MR01', '2030-01-15', '2030-01-15', '09:00', '10:00', 30, 'N', NULL, NULL);
                INSERT INTO SlotBlocks (EQ_CODE, BlockDate, EQ_BLOCKFROMTIME, EQ_BLOCKTOTIME, REMARKS) VALUES ('CT01', '2030-01-15', '09:15', '09:30', 'service');");
        }

        void Book(string machine, string from, string to, string hoCode = "H1", string cancelled = "N", string confirmed = "N", string patientNo = "'P1'", string pttype = "NULL", string name = "ann lee")
        {
            db.Execute("INSERT INTO Appointments (EQ_CODE, HoCode, BookDate, BOOK_FRMTIME, BOOK_TOTIME, BOOK_CANCEL, CONFIRMAPP, PTC_NAME, PT_NO, pttype) VALUES " +
                $"('{machine}', '{hoCode}', '2030-01-15', '{from}', '{to}', '{cancelled}', '{confirmed}', '{name}', {patientNo}, {pttype})");
        }

        Dictionary<string, string> SignedIn(Dictionary<string, string> paramData, string userCode = "U1")
        {
            return site.FillMachineSchedule_New(paramData, userCode, "H1");
        }

        [Fact]
        public void FillMachineSchedule_New_ShowsEachMachinesSlotsAndTheSummary()
        {
            Book("CT01", "09:00", "09:15");

            Dictionary<string, string> data = SignedIn(Schedule.Params(Day));

            Dictionary<string, string> columns = Schedule.Columns(data["MainData"]);
            Assert.Equal(new[] { "Ct Scanner", "Mri Room" }, columns.Keys);
            Assert.Equal("09:00 AS, 09:15 B, 09:30 Break, 09:45 F", columns["Ct Scanner"]);
            Assert.Equal("09:00 F, 09:30 F", columns["Mri Room"]);
            Assert.Equal("Appointments 1, New Patients 0, Confirmed 0, Cancelled 0", Schedule.Summary(data["RightData"]));
        }

        [Fact]
        public void FillMachineSchedule_WithoutSignIn_ShowsTheSameSlots()
        {
            Book("CT01", "09:00", "09:15");

            Dictionary<string, string> data = site.FillMachineSchedule(Schedule.Params(Day));

            Dictionary<string, string> columns = Schedule.Columns(data["MainData"]);
            Assert.Equal("09:00 AS, 09:15 B, 09:30 Break, 09:45 F", columns["Ct Scanner"]);
            Assert.Equal("09:00 F, 09:30 F", columns["Mri Room"]);
            Assert.Equal("Appointments 1, New Patients 0, Confirmed 0, Cancelled 0", Schedule.Summary(data["RightData"]));
        }

        [Fact]
        public void AnAppointmentOverTwoSlotsIsOneBookedSlotTwoSlotsTall_AndTheSlotsGoOnAfterIt()
        {
            db.Execute(@"INSERT INTO Machines VALUES ('US01', 'ultrasound', 'R', 'H1');
                INSERT INTO MachineSchedules (MachineCode, FromDate, ToDate, FromTime, ToTime, SlotDuation) VALUES ('US01', '2030-01-15', '2030-01-15', '09:00', '10:00', 15);");
            Book("US01", "09:15", "09:45");

            string mainData = SignedIn(Schedule.Params(Day, ",US01"))["MainData"];

            Assert.Equal("09:00 F, 09:15 AS, 09:45 F", Schedule.Columns(mainData)["Ultrasound"]);
            Assert.Matches("data-slot='09:15-15'[^>]*style='height:40px;'", mainData);
        }

        [Fact]
        public void CancelledAppointmentsFreeTheirSlot_AndTheSummaryCountsNewConfirmedAndCancelled()
        {
            Book("CT01", "09:00", "09:15", cancelled: "Y");
            Book("CT01", "09:45", "10:00", confirmed: "Y", patientNo: "NULL");
            Book("MR01", "09:00", "09:30");

            Dictionary<string, string> data = SignedIn(Schedule.Params(Day));

            Assert.Equal("09:00 F, 09:15 B, 09:30 Break, 09:45 AS", Schedule.Columns(data["MainData"])["Ct Scanner"]);
            Assert.Contains("<img src='../img/confirm.png'", data["MainData"]);
            Assert.Equal("Appointments 2, New Patients 1, Confirmed 1, Cancelled 1", Schedule.Summary(data["RightData"]));
        }

        [Fact]
        public void TheUsersMenuRightsAtTheirHospitalBecomeTheSlotsDataRights()
        {
            db.Execute(@"INSERT INTO UserMenuRights VALUES ('H1', 'U1', 'RD', 'S', 'CREATEAPP'), ('H1', 'U1', 'RD', 'S', 'EDITAPP'),
                ('H1', 'U1', 'RD', 'S', 'VIEWAPP'), ('H1', 'U1', 'RD', 'S', 'CANCELAPP'), ('H1', 'U1', 'RD', 'S', 'PRINTAPPSLIP'),
                ('H1', 'U1', 'RD', 'S', 'APPARRIVAL'), ('H1', 'U1', 'RD', 'S', 'APPCCP'), ('H1', 'U1', 'RD', 'S', 'BLOCKAPP'),
                ('H1', 'U1', 'RD', 'S', 'UNBLOCKAPP'), ('H1', 'U2', 'RD', 'S', 'VIEWAPP'), ('H2', 'U2', 'RD', 'S', 'EDITAPP'),
                ('H1', 'U2', 'OP', 'S', 'CREATEAPP')");

            Assert.Contains("data-ecod='CT01' data-doc='Ct Scanner' data-slot='09:00-15' data-token='1' data-rights='A,E,V,CA,PR,AR,CCP,B,U,'",
                SignedIn(Schedule.Params(Day))["MainData"]);
            Assert.Contains("data-slot='09:00-15' data-token='1' data-rights='V,'", SignedIn(Schedule.Params(Day), "U2")["MainData"]);
        }

        [Fact]
        public void UnLockSlotsinRadiologyApp1KeepsAnEarlierSlotOfTodayOpen()
        {
            string today = DateTime.Today.ToString("yyyy-MM-dd");
            db.Execute($"INSERT INTO MachineSchedules (MachineCode, FromDate, ToDate, FromTime, ToTime, SlotDuation) VALUES ('MR01', '{today}', '{today}', '00:00', '00:30', 30)");

            Assert.Contains("class='AppNewSlot gray WCPer'  >00:00", SignedIn(Schedule.Params(""))["MainData"]);

            string unlockedSite = SiteCopy.Make(webConfig => webConfig.Replace(
                "key=\"UnLockSlotsinRadiologyApp\" value=\"0\"", "key=\"UnLockSlotsinRadiologyApp\" value=\"1\""));
            File.Copy(Path.Combine(db.Folder, "radiology.db"), Path.Combine(unlockedSite, "App_Data/radiology.db"));
            string unlocked = SiteDomain.Open(unlockedSite).FillMachineSchedule_New(Schedule.Params(""), "U1", "H1")["MainData"];

            Assert.Contains("class='AppNewSlot gray WCPer NewEvent'  >00:00", unlocked);
        }

        [Fact]
        public void AnEmptyOrABadDateShowsToday_AndADayWithNoScheduleShowsNone()
        {
            string today = DateTime.Today.ToString("yyyy-MM-dd");
            db.Execute($"INSERT INTO MachineSchedules (MachineCode, FromDate, ToDate, FromTime, ToTime, SlotDuation) VALUES ('MR01', '{today}', '{today}', '08:00', '09:00', 30)");

            foreach (string date in new[] { "", "31/02/2030" })
            {
                string mainData = SignedIn(Schedule.Params(date))["MainData"];
                Assert.Equal("08:00 F, 08:30 F", Schedule.Columns(mainData)["Mri Room"]);
                Assert.Contains("id='txtCurDate' value='" + DateTime.Today.ToString("dd/MM/yyyy") + "'", mainData);
            }
            Assert.Null(SignedIn(Schedule.Params("16/01/2030")));
        }

        [Fact]
        public void WithOneMachineAPagePage1ShowsTheSecondMachine_EvenWhenTheFirstHasTwoSessions()
        {
            db.Execute("INSERT INTO MachineSchedules (MachineCode, FromDate, ToDate, FromTime, ToTime, SlotDuation) VALUES ('CT01', '2030-01-15', '2030-01-15', '11:00', '11:30', 15)");

            string mainData = SignedIn(Schedule.Params(Day, page: "1", displayCount: "1"))["MainData"];

            Assert.Equal(new[] { "Mri Room" }, Schedule.Columns(mainData).Keys);
            Assert.Contains("id='txtPageCount' value='1'", mainData);
        }

        [Fact]
        public void AMachinesSecondSessionFollowsInItsColumnUnderNextSchedule()
        {
            db.Execute("INSERT INTO MachineSchedules (MachineCode, FromDate, ToDate, FromTime, ToTime, SlotDuation) VALUES ('CT01', '2030-01-15', '2030-01-15', '11:00', '11:30', 15)");

            string mainData = SignedIn(Schedule.Params(Day))["MainData"];

            Assert.Equal("09:00 F, 09:15 B, 09:30 Break, 09:45 F, 11:00 F, 11:15 F", Schedule.Columns(mainData)["Ct Scanner"]);
            Assert.Equal(2, Schedule.Columns(mainData).Count);
            Assert.Contains("<div class='blue WCPer'> Next Schedule </div>", mainData);
        }

        [Fact]
        public void VipAndVvipPatientsShowTheirMarks()
        {
            Book("CT01", "09:00", "09:15", pttype: "'VI'");
            Book("CT01", "09:45", "10:00", pttype: "'VV'");

            string mainData = SignedIn(Schedule.Params(Day))["MainData"];

            Assert.Contains("<img src='img/vip.png'", mainData);
            Assert.Contains("<img src='img/vvip.png'", mainData);
        }

        [Fact]
        public void PatientNamesAndBlockRemarksShowAsText_InBothPageMethods()
        {
            Book("CT01", "09:00", "09:15", name: "ann <lee>");
            Book("MR01", "09:00", "09:30", name: "bob & <co>");
            db.Execute("UPDATE SlotBlocks SET REMARKS = 'tube <2h>'");

            foreach (string mainData in new[] { SignedIn(Schedule.Params(Day))["MainData"], site.FillMachineSchedule(Schedule.Params(Day))["MainData"] })
            {
                Assert.Contains("</span> - Ann &lt;lee&gt; ", mainData);
                Assert.Contains("</span> - Bob &amp; &lt;co&gt; ", mainData);
                Assert.Contains("</span> - Tube &lt;2h&gt; ", mainData);
            }
        }

        [Fact]
        public void FillMachineSchedule_NewShowsOnlyTheSignedInHospitalsAppointments_TheOlderCallShowsAll()
        {
            Book("CT01", "09:45", "10:00", hoCode: "H2");

            Assert.Equal("09:00 F, 09:15 B, 09:30 Break, 09:45 F", Schedule.Columns(SignedIn(Schedule.Params(Day))["MainData"])["Ct Scanner"]);
            Assert.Equal("09:00 F, 09:15 B, 09:30 Break, 09:45 AS", Schedule.Columns(site.FillMachineSchedule(Schedule.Params(Day))["MainData"])["Ct Scanner"]);
        }

        [Fact]
        public void WhenTheDatabaseFailsThePageMethodSaysSo_AndLogsTheError()
        {
            db.Execute("DROP TABLE Appointments");

            Dictionary<string, string> data = SignedIn(Schedule.Params(Day));

            Assert.Equal("Failed To Display Data", data["MainData"]);
            string logged = File.ReadAllLines(Path.Combine(db.Folder, "radiology.log")).Last();
            Assert.Contains("Method : FillMachineSchedule_New , Exception: ", logged);
            Assert.Contains("no such table: Appointments", logged);
        }
    }
}
