using System;
using System.Data;

namespace Cylaza.Mediware.CAS.Core
{
    // The radiology machines, their day schedules, appointments and blocked periods.
    public class CssdBLL
    {
        // The machines of a type ("R" for radiology), or the one machine of that code when code isn't empty.
        public DataTable GetMachines(string type, string code)
        {
            return DataAccess.GetDataTable(
                "SELECT MachineCode, MachineName FROM Machines WHERE MachineType = @type AND (@code = '' OR MachineCode = @code) ORDER BY MachineName",
                "", new string[0], "@type", type, "@code", code ?? "");
        }

        // A row for each session of the listed machines held on those days at that hospital (every hospital
        // when hoCode is ""), with its times on fromDate.
        public DataTable GetScheduleForMachine(string machines, DateTime fromDate, DateTime toDate, string hoCode)
        {
            return DataAccess.GetDataTable(
                "SELECT s.MachineCode, m.MachineName, @from || ' ' || s.FromTime AS FromTime, @from || ' ' || s.ToTime AS ToTime, s.SlotDuation, s.ISBREAK," +
                " @from || ' ' || s.BreakStartTime AS BreakStartTime, @from || ' ' || s.BreakEndTime AS BreakEndTime" +
                " FROM MachineSchedules s JOIN Machines m ON m.MachineCode = s.MachineCode" +
                " WHERE s.MachineCode IN (@codes) AND s.FromDate <= @to AND s.ToDate >= @from AND (@ho = '' OR m.HoCode = @ho)" +
                " ORDER BY s.MachineCode, s.FromTime",
                machines, new[] { "FromTime", "ToTime", "BreakStartTime", "BreakEndTime" },
                "@from", DataAccess.DateText(fromDate), "@to", DataAccess.DateText(toDate), "@ho", hoCode ?? "");
        }

        // The appointments of the listed machines on those days at that hospital (every hospital when hoCode
        // is ""), cancelled ones included; ApBk_AppNFrom and ApBk_AppNTo are the times as HHmm numbers.
        public DataTable GetAppointmentForMachine(string machines, DateTime fromDate, DateTime toDate, string hoCode)
        {
            return DataAccess.GetDataTable(
                "SELECT EQ_CODE, BK_SLNO, BookDate || ' ' || BOOK_FRMTIME AS BOOK_FRMTIME, BookDate || ' ' || BOOK_TOTIME AS BOOK_TOTIME," +
                " CAST(replace(BOOK_FRMTIME, ':', '') AS INTEGER) AS ApBk_AppNFrom, CAST(replace(BOOK_TOTIME, ':', '') AS INTEGER) AS ApBk_AppNTo," +
                " BOOK_CANCEL, CONFIRMAPP, CONFIRMAPP AS PTC_CONFIRM, PTC_NAME, PT_NO, PTC_MARK, EMERGENCY_MARK, IP_NO, pttype" +
                " FROM Appointments WHERE EQ_CODE IN (@codes) AND BookDate BETWEEN @from AND @to AND (@ho = '' OR HoCode = @ho)" +
                " ORDER BY BookDate, BOOK_FRMTIME",
                machines, new[] { "BOOK_FRMTIME", "BOOK_TOTIME" },
                "@from", DataAccess.DateText(fromDate), "@to", DataAccess.DateText(toDate), "@ho", hoCode ?? "");
        }

        // The blocked periods of the listed machines on those days, cancelled ones included.
        public DataTable GetAppSlotBlockingForMachine(string machines, DateTime fromDate, DateTime toDate)
        {
            return DataAccess.GetDataTable(
                "SELECT EQ_CODE, EQ_BLOCK_NO, BlockDate || ' ' || EQ_BLOCKFROMTIME AS EQ_BLOCKFROMTIME, BlockDate || ' ' || EQ_BLOCKTOTIME AS EQ_BLOCKTOTIME," +
                " CAST(replace(EQ_BLOCKFROMTIME, ':', '') AS INTEGER) AS ApBk_AppNFrom, CAST(replace(EQ_BLOCKTOTIME, ':', '') AS INTEGER) AS ApBk_AppNTo," +
                " BLOCK_CANCEL, REMARKS" +
                " FROM SlotBlocks WHERE EQ_CODE IN (@codes) AND BlockDate BETWEEN @from AND @to" +
                " ORDER BY BlockDate, EQ_BLOCKFROMTIME",
                machines, new[] { "EQ_BLOCKFROMTIME", "EQ_BLOCKTOTIME" },
                "@from", DataAccess.DateText(fromDate), "@to", DataAccess.DateText(toDate));
        }
    }
}
