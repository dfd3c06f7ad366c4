using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Cylaza.Mediware.CAS.Core;
using Cylaza.Mediware.CAS.Domain;
using Xunit;

namespace Radiology.Tests
{
    public class CoreTests
    {
        static readonly DateTime Day = new DateTime(2030, 1, 15);
        readonly TestDatabase db = new TestDatabase();
        readonly CssdBLL cssd = new CssdBLL();

        public CoreTests()
        {
            db.Execute("INSERT INTO Machines VALUES ('CT01', 'CT scanner', 'R', 'H1'), ('MR01', 'MRI room', 'R', 'H2'), ('LB01', 'Lab analyser', 'L', 'H1')");
        }

        static string Column(DataTable table, string column)
        {
            return string.Join(",", table.Rows.Cast<DataRow>().Select(row => Convert.ToString(row[column])));
        }

        [Fact]
        public void GetMachines_GivesTheMachinesOfTheType_OrTheOneOfTheCode()
        {
            Assert.Equal("CT01,MR01", Column(cssd.GetMachines("R", ""), "MachineCode"));
            Assert.Equal("MR01", Column(cssd.GetMachines("R", "MR01"), "MachineCode"));
            Assert.Equal("", Column(cssd.GetMachines("R", "LB01"), "MachineCode"));
        }

        [Fact]
        public void GetScheduleForMachine_ReadsTheListedMachinesSessionsOnThoseDaysAtThatHospital()
        {
            db.Execute(@"INSERT INTO MachineSchedules (MachineCode, FromDate, ToDate, FromTime, ToTime, SlotDuation, ISBREAK, BreakStartTime, BreakEndTime) VALUES
                ('CT01', '2030-01-14', '2030-01-16', '14:00', '15:00', 20, 'N', NULL, NULL),
                ('CT01', '2030-01-15', '2030-01-15', '09:00', '12:00', 15, 'Y', '10:30', '11:00'),
                ('MR01', '2030-01-15', '2030-01-15', '08:00', '09:00', 30, 'N', NULL, NULL),
                ('LB01', '2030-01-15', '2030-01-15', '08:00', '09:00', 30, 'N', NULL, NULL),
                ('CT01', '2030-01-16', '2030-01-20', '08:00', '09:00', 30, 'N', NULL, NULL)");

            DataTable atH1 = cssd.GetScheduleForMachine(",CT01,,MR01", Day, Day, "H1");
            Assert.Equal("CT01,CT01", Column(atH1, "MachineCode"));
            Assert.Equal(new DateTime(2030, 1, 15, 9, 0, 0), atH1.Rows[0]["FromTime"]);
            Assert.Equal(new DateTime(2030, 1, 15, 12, 0, 0), atH1.Rows[0]["ToTime"]);
            Assert.Equal(new DateTime(2030, 1, 15, 10, 30, 0), atH1.Rows[0]["BreakStartTime"]);
            Assert.Equal(DBNull.Value, atH1.Rows[1]["BreakStartTime"]);
            Assert.Equal("CT scanner", atH1.Rows[0]["MachineName"]);

            Assert.Equal("CT01,CT01,MR01", Column(cssd.GetScheduleForMachine(",CT01,MR01", Day, Day, ""), "MachineCode"));
            Assert.Equal("08:00,14:00", string.Join(",", cssd.GetScheduleForMachine(",CT01", Day.AddDays(1), Day.AddDays(1), "")
                .Rows.Cast<DataRow>().Select(row => ((DateTime)row["FromTime"]).ToString("HH:mm"))));
            Assert.Equal(0, cssd.GetScheduleForMachine(",CT01", Day.AddDays(-2), Day.AddDays(-2), "").Rows.Count);
        }

        [Fact]
        public void GetAppointmentForMachine_GivesTheDaysAppointmentsAtThatHospital_CancelledOnesWithTheirFlag()
        {
            db.Execute(@"INSERT INTO Appointments (EQ_CODE, HoCode, BookDate, BOOK_FRMTIME, BOOK_TOTIME, BOOK_CANCEL, CONFIRMAPP, PTC_NAME, PT_NO) VALUES
                ('CT01', 'H1', '2030-01-15', '09:30', '10:15', 'Y', 'Y', 'ann lee', NULL),
                ('CT01', 'H2', '2030-01-15', '11:00', '11:15', 'N', 'N', 'bo chan', 'P2'),
                ('CT01', 'H1', '2030-01-16', '09:00', '09:15', 'N', 'N', 'cy dunn', 'P3'),
                ('LB01', 'H1', '2030-01-15', '09:00', '09:15', 'N', 'N', 'di eyre', 'P4')");

            DataTable atH1 = cssd.GetAppointmentForMachine(",CT01", Day, Day, "H1");
            Assert.Equal(1, atH1.Rows.Count);
            DataRow row = atH1.Rows[0];
            Assert.Equal("Y", row["BOOK_CANCEL"]);
            Assert.Equal(930L, row["ApBk_AppNFrom"]);
            Assert.Equal(1015L, row["ApBk_AppNTo"]);
            Assert.Equal(new DateTime(2030, 1, 15, 10, 15, 0), row["BOOK_TOTIME"]);
            Assert.Equal("Y", row["PTC_CONFIRM"]);
            Assert.Equal(DBNull.Value, row["PT_NO"]);

            Assert.Equal("ann lee,bo chan", Column(cssd.GetAppointmentForMachine(",CT01", Day, Day, ""), "PTC_NAME"));
            Assert.Equal("ann lee,bo chan,cy dunn", Column(cssd.GetAppointmentForMachine(",CT01", Day, Day.AddDays(1), ""), "PTC_NAME"));
        }

        [Fact]
        public void GetAppSlotBlockingForMachine_GivesTheDaysBlocks_CancelledOnesWithTheirFlag()
        {
            db.Execute(@"INSERT INTO SlotBlocks (EQ_CODE, BlockDate, EQ_BLOCKFROMTIME, EQ_BLOCKTOTIME, BLOCK_CANCEL, REMARKS) VALUES
                ('CT01', '2030-01-15', '09:00', '09:30', 'N', 'service'), ('MR01', '2030-01-15', '13:00', '14:00', 'Y', 'cleaning'),
                ('CT01', '2030-01-14', '09:00', '09:30', 'N', 'earlier')");

            DataTable blocks = cssd.GetAppSlotBlockingForMachine(",CT01,MR01", Day, Day);

            Assert.Equal("service,cleaning", Column(blocks, "REMARKS"));
            Assert.Equal("N,Y", Column(blocks, "BLOCK_CANCEL"));
            Assert.Equal(1300L, blocks.Rows[1]["ApBk_AppNFrom"]);
            Assert.Equal(new DateTime(2030, 1, 15, 9, 30, 0), blocks.Rows[0]["EQ_BLOCKTOTIME"]);
        }

        [Fact]
        public void GetUserMenuData_GivesWhatIsGrantedToThatUserAtThatHospitalInThatModuleAndType()
        {
            db.Execute(@"INSERT INTO UserMenuRights VALUES ('H1', 'U1', 'RD', 'S', 'VIEWAPP'), ('H2', 'U1', 'RD', 'S', 'EDITAPP'),
                ('H1', 'U2', 'RD', 'S', 'CANCELAPP'), ('H1', 'U1', 'OP', 'S', 'CREATEAPP'), ('H1', 'U1', 'RD', 'M', 'BLOCKAPP')");

            Assert.Equal("VIEWAPP", Column(new MenuBLL().GetUserMenuData("H1", "U1", "Ann", "RD", "S", ""), "CMENU_UNIQUEID"));
        }

        [Fact]
        public void ConvertToDate_TakesOnlyADateOfTheFormat()
        {
            GenFunction gen = new GenFunction();
            DateTime date = Day;

            Assert.False(gen.ConvertToDate("31/02/2030", ref date, "dd/MM/yyyy"));
            Assert.False(gen.ConvertToDate("2030-01-20", ref date, "dd/MM/yyyy"));
            Assert.Equal(Day, date);
            Assert.True(gen.ConvertToDate("20/01/2030", ref date, "dd/MM/yyyy"));
            Assert.Equal(new DateTime(2030, 1, 20), date);
        }

        [Fact]
        public void DoctorRetrieve_ReadsTheDoctorsThatTheCriteriaName()
        {
            db.Execute("INSERT INTO Doctors VALUES ('D01', 'Ann Lee', 'Radiology'), ('D02', 'Bo Chan', 'Cardiology'), ('D03', 'Cy Dunn', 'Radiology')");
            Criteria criteria = new Criteria();
            criteria.Add("DoCode", "IN", "'D01','D02'", "");
            criteria.Add("Speciality", "=", "'Radiology'", "AND");

            List<DoctorDto> doctors = new DoctorBLL().Retrieve(criteria);

            Assert.Equal("D01 Ann Lee Radiology", string.Join(";", doctors.Select(d => d.DoCode + " " + d.DocName + " " + d.Speciality)));
        }
    }
}
