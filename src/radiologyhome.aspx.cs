using System;
using System.Data;
using System.Linq;
using System.Configuration;
using System.Collections.Generic;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.Services;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Globalization;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using FirstDayOfWeek = Microsoft.VisualBasic.FirstDayOfWeek;
using Cylaza.Mediware.CAS.Domain;
using Cylaza.Mediware.CAS.Core;

public partial class RD_RadiologyHome : System.Web.UI.Page
{
    public RD_RadiologyHome()
    {
        this.Load += new EventHandler(Page_Load);
    }

    #region "Events"
    private void RunScript(string Script, bool addScriptTag = false)
    {
        if (addScriptTag)
        {
            Script = "$(document).ready(function() {   " + Script + "});";
        }

        ScriptManager.RegisterClientScriptBlock(this, this.GetType(), DateTime.Now.ToString("yyyyMMddHHmmss") + Conversions.ToString(VBMath.Rnd(1500)), Script, true);
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            new GenFunction().CheckSession();

            FillMachines();

            chkSelectAllMachines.Checked = true;
            hidCurDay.Value = new GenFunction().GetDateString(System.DateTime.Now.Date, "dd/MM/yyyy");
        }
    }
    #endregion
    #region "Functions"

    private void FillMachines()
    {
        CssdBLL objCssd = new CssdBLL();
        DataTable dt = objCssd.GetMachines("R", "");

        grdMachines.DataSource = dt;
        grdMachines.DataBind();
    }  

    [WebMethod()]
    public static Dictionary<string, string> FillMachineSchedule(Dictionary<string, string> paramData)
    {
        DateTime sDate = default(DateTime);
        CssdBLL objCssd = new CssdBLL();
        DataTable dtMachineSchedule, dtAppBlock, dtAppointment;
        GenFunction _objgen = new GenFunction();
        dtMachineSchedule = new DataTable();
        dtAppBlock = new DataTable();
        dtAppointment = new DataTable();
        MenuBLL _objMenu;
        StringBuilder _strHtml = new StringBuilder();
        StringBuilder _strRight = new StringBuilder();
        DateTime dtTimeStart;
        bool _bBooked;
        string _strAppointmentRights;
        string _strMachineCodes = "";
        DataRow[] _drApp, _drAppSlotBlock;
        Dictionary<string, string> _objData;

        int curCol = 0;
        int sleft = 0;
        int nCurrentPage = 0;
        int nDisplayCount = 0;     
        int nSlotCount = 0;
        int nTotalWidth = 0;
        int _nSlotCount;
        int slotpos = 0;
        string _sTag = "";
        int nCnt;
        string _sFilter = "";
        _objMenu = new MenuBLL();
        DataTable _dtMenu = new DataTable();
        _strAppointmentRights = "";
        nTotalWidth = 27;
        _nSlotCount = 1;
        _bBooked = false;        
        IFormatProvider _CIformat = CultureInfo.CreateSpecificCulture("en-GB").DateTimeFormat;

        try
        {
            if (Operators.CompareString(paramData["Date"], "", false) == 0)
            {
                sDate = DateTime.Today;
            }
            else if (!_objgen.ConvertToDate(paramData["Date"], ref sDate, "dd/MM/yyyy"))
            {
                sDate = DateTime.Today;
            }

            dtMachineSchedule = objCssd.GetScheduleForMachine(paramData["Machines"], sDate, sDate,Conversions.ToString(System.Web.HttpContext.Current.Session["HoCode"]));
            dtAppointment = objCssd.GetAppointmentForMachine(paramData["Machines"], sDate, sDate, "");
            dtAppBlock = objCssd.GetAppSlotBlockingForMachine(paramData["Machines"],  sDate, sDate);

            _dtMenu = _objMenu.GetUserMenuData(Conversions.ToString(System.Web.HttpContext.Current.Session["HoCode"]), Conversions.ToString(System.Web.HttpContext.Current.Session["UserCode"]), Conversions.ToString(System.Web.HttpContext.Current.Session["UserName"]), "RD", "S", "");
            if ((_dtMenu != null))
            {
                if (_dtMenu.Select("[CMENU_UNIQUEID]='CREATEAPP'").Count() == 1)
                    _strAppointmentRights = _strAppointmentRights + "A,";
                if (_dtMenu.Select("[CMENU_UNIQUEID]='EDITAPP'").Count() == 1)
                    _strAppointmentRights = _strAppointmentRights + "E,";
                if (_dtMenu.Select("[CMENU_UNIQUEID]='VIEWAPP'").Count() == 1)
                    _strAppointmentRights = _strAppointmentRights + "V,";
                if (_dtMenu.Select("[CMENU_UNIQUEID]='CANCELAPP'").Count() == 1)
                    _strAppointmentRights = _strAppointmentRights + "CA,";
                if (_dtMenu.Select("[CMENU_UNIQUEID]='PRINTAPPSLIP'").Count() == 1)
                    _strAppointmentRights = _strAppointmentRights + "PR,";
                if (_dtMenu.Select("[CMENU_UNIQUEID]='APPARRIVAL'").Count() == 1)
                    _strAppointmentRights = _strAppointmentRights + "AR,";
                if (_dtMenu.Select("[CMENU_UNIQUEID]='APPCCP'").Count() == 1)
                    _strAppointmentRights = _strAppointmentRights + "CCP,";
                if (_dtMenu.Select("[CMENU_UNIQUEID]='BLOCKAPP'").Count() == 1)
                    _strAppointmentRights = _strAppointmentRights + "B,";
                if (_dtMenu.Select("[CMENU_UNIQUEID]='UNBLOCKAPP'").Count() == 1)
                    _strAppointmentRights = _strAppointmentRights + "U,";

            }

            if (dtMachineSchedule.Rows.Count == 0)
            {
                return null;
            }
            nCnt = dtMachineSchedule.DefaultView.ToTable(true, "MachineCode").Rows.Count;

            nCurrentPage = Conversions.ToInteger(paramData["Page"]);
            nDisplayCount = Conversions.ToInteger(paramData["DisplayCount"]);

            #region "Schedule Display"

            string AvailableMachines = paramData["Machines"];

            string[]  _sMachineCodes = AvailableMachines.Split(',');
            string lastCode = "";
            int _iCG = 0;

            int schedulecount = 0;
            int _iMC = 1;
            for (int _j = _iMC; _j <= _sMachineCodes.Length - 1; _j++)
            {

                _iCG = dtMachineSchedule.Select("Machinecode='" + _sMachineCodes[_j].ToString().Replace("'", "''") + "'").Count();
                lastCode = "";
                int _iMCCount = 0;
                schedulecount = 0;
                DataRow[] _dr = dtMachineSchedule.Select("Machinecode='" + _sMachineCodes[_j].ToString().Replace("'", "''") + "' and FromTime is not null");
                for (int _i = 0; _i <= _dr.Length - 1; _i++)
                {
                    DataRow _sched = _dr[_i];

                    curCol = curCol + 1;
                    if (_i > 0 & _iCG > 1)
                    {

                        curCol = curCol - 1;
                    }                  
                    

                    if (curCol >= nCurrentPage * nDisplayCount + 1 & curCol < nCurrentPage * nDisplayCount + 1 + nDisplayCount)
                    {
                        nSlotCount = Conversions.ToInteger(Interaction.IIf((nCnt < nDisplayCount), nCnt, nDisplayCount));

                        dtTimeStart = Conversions.ToDate(_sched["FromTime"]);
                        if (Operators.CompareString(lastCode, "", false) == 0 | _iCG == 1)
                        {

                            _strHtml.Append("<div class='divDocOuter' style='width:" + Interaction.IIf((nCnt < nDisplayCount), Conversion.Int(100d / nCnt), Conversion.Int(100d / nDisplayCount)) + "%'>");
                            _strHtml.AppendLine("<div title='" + Strings.StrConv(Conversions.ToString(_sched["MachineName"]), VbStrConv.ProperCase, 0) + "' class='DoctorHead'>" + Strings.StrConv(Conversions.ToString(_sched["MachineName"]), VbStrConv.ProperCase, 0) + "</div>");
                            _strHtml.AppendLine("    <div class='DocDiv' id='DocDiv" + Conversions.ToString(curCol) + "'>");                          
                            lastCode = Conversions.ToString(_sched["Machinecode"]);

                        }
                        else
                        {
                            
                            _strHtml.AppendLine("    <div class='blue WCPer'> Next Schedule </div>");
                        }
                        nSlotCount = Convert.ToInt32(DateAndTime.DateDiff(DateInterval.Minute, Convert.ToDateTime( _sched["FromTime"]),  Convert.ToDateTime(_sched["ToTime"]),
            		        FirstDayOfWeek.Sunday, FirstWeekOfYear.Jan1));                     
                        if (Operators.ConditionalCompareObjectEqual(_sched["SlotDuation"], 0, false))
                        {
                            _sched["SlotDuation"] = 1;
                        }


                        _nSlotCount = Conversions.ToInteger(Operators.DivideObject(nSlotCount, _sched["SlotDuation"]));                       
                        for (int _intSlots = 0, _nSlotTotal = _nSlotCount; _intSlots <= _nSlotTotal - 1; _intSlots++)
                        {
                            if (_intSlots != 0)
                            {
                                dtTimeStart = dtTimeStart.AddMinutes(Conversions.ToDouble(Operators.MultiplyObject(_sched["SlotDuation"], slotpos)));
                            }

                            if (Operators.ConditionalCompareObjectGreaterEqual(dtTimeStart, _sched["ToTime"], false))
                                break;
                            sleft += 1;

                            string _sSlotDate = Strings.Format(sDate, "dd/MM/yyyy") + " " + dtTimeStart.ToString("HH:mm", CultureInfo.InvariantCulture);
                            DateTime dtFromTime = Convert.ToDateTime(_sSlotDate, _CIformat);
                            DateTime dtTotime = dtFromTime.AddMinutes(Conversions.ToDouble(_sched["SlotDuation"]));


                            _sFilter = "[EQ_CODE]='" + _sched["MachineCode"].ToString() + "' and ";
                            _sFilter = _sFilter + Conversions.ToString(Conversion.Val(dtFromTime.ToString("HHmm", CultureInfo.InvariantCulture))) + " >= [ApBk_AppNFrom] and ";
                            _sFilter = _sFilter + Conversions.ToString(Conversion.Val(dtTotime.ToString("HHmm", CultureInfo.InvariantCulture))) + " <= [ApBk_AppNTo] and ";
                            _sFilter = _sFilter + "[BLOCK_CANCEL]='N'";
                            _drAppSlotBlock = dtAppBlock.Select((_sFilter));
                            int _iAppBlockCount = _drAppSlotBlock.Count();



                            // Block 
                            if ((_iAppBlockCount > 0))
                            {
                                _bBooked = true;
                                nSlotCount = Convert.ToInt32(DateAndTime.DateDiff(DateInterval.Minute, Convert.ToDateTime(_drAppSlotBlock[0]["EQ_BLOCKFROMTIME"]),  Convert.ToDateTime(_drAppSlotBlock[0]["EQ_BLOCKTOTIME"]),
            		                   FirstDayOfWeek.Sunday, FirstWeekOfYear.Jan1));  
                               
                               


                                _nSlotCount = Conversions.ToInteger(Operators.DivideObject(nSlotCount, _sched["SlotDuation"]));
                                slotpos = _nSlotCount;

                                string _sImg = "";

                                string _Remark = _drAppSlotBlock[0]["REMARKS"].ToString();

                                _sTag = _sTag + " data-mode='B'";
                                _sTag = _sTag + " data-date='" + _objgen.GetDateString(sDate, "dd/MM/yyyy") + "'";

                                _sTag = _sTag + " data-ecod='" + _sched["MachineCode"].ToString() + "'";
                                _sTag = _sTag + " data-doc='" + Strings.StrConv(Conversions.ToString(_sched["MachineName"]), VbStrConv.ProperCase, 0) + "'";
                                _sTag = _sTag + " data-app='" + _drAppSlotBlock[0]["EQ_BLOCK_NO"].ToString() + "'";
                                _sTag = _sTag + " data-slot='" + dtTimeStart.ToString("HH:mm", CultureInfo.InvariantCulture) + "-" + _sched["SlotDuation"] + "'";
                                _sTag = _sTag + " data-token='" + Conversions.ToString(sleft) + "'";
                                _sTag = _sTag + " data-rights='" + _strAppointmentRights + "'";
                                if (_nSlotCount > 1)
                                {
                                    _sTag = _sTag + " style='height:" + Conversions.ToString((nTotalWidth * _nSlotCount - 14)) + "px;'";
                                }

                                string blockclass = "appblock WCPer ";
                                DateTime immediateparseDate;
                                if (DateTime.TryParseExact(sDate.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture) + " " + Convert.ToDateTime(_drAppSlotBlock[0]["EQ_BLOCKTOTIME"]).ToString("HH:mm:ss", CultureInfo.InvariantCulture), "dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal, out immediateparseDate))
                                {
                                    immediateparseDate = immediateparseDate.AddMinutes(Convert.ToDouble(_sched["SlotDuation"]));
                                    if (DateTime.Compare(immediateparseDate, DateTime.Now) >= 0)
                                        blockclass += " UnBlockEvent";
                                }

                                _strHtml.AppendLine("<div id='Blk" + Conversions.ToString(_iMCCount) + "_" + _sched["MachineCode"].ToString() + "' " + _sTag + " class='" + blockclass + "'  >" + _sImg + "<span class='AppTime'>" + dtTimeStart.ToString("HH:mm", CultureInfo.InvariantCulture) + "</span> - " + HttpUtility.HtmlEncode(Strings.StrConv(_Remark, VbStrConv.ProperCase, 0)) + " ");
                                _strHtml.AppendLine("</div>");
                                if ((_nSlotCount > 1))
                                {
                                    sleft += _nSlotCount;
                                }
                                _sTag = "";
                                _iMCCount = _iMCCount + 1;
                            }
                            else if (Operators.ConditionalCompareObjectEqual(_sched["ISBREAK"], "Y", false))
                            {
                                if (Conversions.ToBoolean(Operators.AndObject(Operators.CompareObjectGreaterEqual(dtTimeStart, _sched["BreakStartTime"], false), Operators.CompareObjectLess(dtTimeStart, _sched["BreakEndTime"], false))))
                                {
                                    _bBooked = true;
                                    nSlotCount = Convert.ToInt32(DateAndTime.DateDiff(DateInterval.Minute, Convert.ToDateTime(_sched["BreakStartTime"]),  Convert.ToDateTime(_sched["BreakEndTime"]),
			                FirstDayOfWeek.Sunday, FirstWeekOfYear.Jan1));  


                                    _nSlotCount = Conversions.ToInteger(Operators.DivideObject(nSlotCount, _sched["SlotDuation"]));

                                    slotpos = _nSlotCount;

                                    _sTag = "";
                                    if ((_nSlotCount > 1))
                                    {
                                        sleft += _nSlotCount;
                                    }
                                    if (_nSlotCount > 1)
                                    {
                                        _sTag = " style='height:" + Conversions.ToString((nTotalWidth * _nSlotCount - 12)) + "px;'";
                                    }

                                    _strHtml.AppendLine("<div class='blue WCPer' " + _sTag + ">" + dtTimeStart.ToString("HH:mm", CultureInfo.InvariantCulture) + " - Break</div>");
                                }
                                else
                                {
                                    _sFilter = "[EQ_CODE]='" + _sched["MachineCode"].ToString() + "' and ";
                                    _sFilter = _sFilter + Conversions.ToString(Conversion.Val(dtFromTime.ToString("HHmm", CultureInfo.InvariantCulture))) + " >= [ApBk_AppNFrom] and ";
                                    _sFilter = _sFilter + Conversions.ToString(Conversion.Val(dtTotime.ToString("HHmm", CultureInfo.InvariantCulture))) + " <= [ApBk_AppNTo]  ";
                                    _sFilter = _sFilter + " and [BOOK_CANCEL]='N'";

                                    _drApp = dtAppointment.Select((_sFilter));
                                    int _iCount = _drApp.Count();
                                    if ((_iCount > 0))
                                    {
                                        _bBooked = true;
                                        nSlotCount = Convert.ToInt32(DateAndTime.DateDiff(DateInterval.Minute, Convert.ToDateTime(_drApp[0]["BOOK_FRMTIME"]),  Convert.ToDateTime(_drApp[0]["BOOK_TOTIME"]),
			                     FirstDayOfWeek.Sunday, FirstWeekOfYear.Jan1));  

                                        _nSlotCount = Conversions.ToInteger(Operators.DivideObject(nSlotCount, _sched["SlotDuation"]));
                                        slotpos = _nSlotCount;
                                        string _sImg;
                                        _sImg = "";
                                        if (Operators.ConditionalCompareObjectEqual(_drApp[0]["CONFIRMAPP"], "Y", false))
                                        {
                                            _sImg = "<img src='../img/confirm.png' border='0'  class='Confirmed' />";
                                        }

                                        string _Remark = _drApp[0]["PTC_NAME"].ToString();

                                        _sTag = _sTag + " data-mode='AS'";
                                        _sTag = _sTag + " data-date='" + _objgen.GetDateString(sDate, "dd/MM/yyyy") + "'";

                                        _sTag = _sTag + " data-ecod='" + _sched["MachineCode"].ToString() + "'";
                                        _sTag = _sTag + " data-doc='" + Strings.StrConv(Conversions.ToString(_sched["MachineName"]), VbStrConv.ProperCase, 0) + "'";
                                        _sTag = _sTag + " data-app='" + _drApp[0]["BK_SLNO"].ToString() + "'";
                                        _sTag = _sTag + " data-slot='" + dtTimeStart.ToString("HH:mm", CultureInfo.InvariantCulture) + "-" + _sched["SlotDuation"] + "'";
                                        _sTag = _sTag + " data-token='" + Conversions.ToString(sleft) + "'";
                                        _sTag = _sTag + " data-arrived='" + _drApp[0]["PTC_MARK"] + "'";
                                        _sTag = _sTag + " data-rights='" + _strAppointmentRights + "'";

                                        if (!Information.IsDBNull((_drApp[0]["PTC_MARK"])))
                                        {
                                            _sImg = _sImg + "<img src='../img/Arrived.png' border='0' class='Arrived' title='Patient Arrived' >";
                                        }
                                        if (Operators.ConditionalCompareObjectEqual(_drApp[0]["EMERGENCY_MARK"], "Y", false))
                                        {
                                            _sImg = _sImg + "<img src='../img/emergency.png' border='0'   />";
                                        }

                                        if (_nSlotCount > 1)
                                        {
                                            _sTag = _sTag + " style='height:" + Conversions.ToString((nTotalWidth * _nSlotCount - 14)) + "px;'";
                                        }
                                        
                                        string appviewclass = "AppEditSlot app WCPer ";
                                        DateTime parseDate;
                                        if (DateTime.TryParseExact(sDate.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture) + " " + dtTimeStart.ToString("HH:mm:ss", CultureInfo.InvariantCulture), "dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal, out parseDate))
                                        {
                                            parseDate = parseDate.AddMinutes(Convert.ToDouble(_sched["SlotDuation"]));
                                            if (DateTime.Compare(parseDate, DateTime.Now) >= 0)
                                                appviewclass += " EditEvent";
                                        }

                                        string IOButton = "";
                                        if (!Information.IsDBNull((_drApp[0]["IP_NO"])))
                                        {
                                            IOButton = "----" + " <div class='IOButtonLeft'>IP</div>";
                                        }
                                        _strHtml.AppendLine("<div id='AppNewSlot" + Conversions.ToString(_iMCCount) + "_" + _sched["MachineCode"].ToString() + "' " + _sTag + " class='" + appviewclass + "'  >" + _sImg + "<span class='AppTime'>" + dtTimeStart.ToString("HH:mm", CultureInfo.InvariantCulture) + "</span> - " + HttpUtility.HtmlEncode(Strings.StrConv(_Remark, VbStrConv.ProperCase, 0)) + IOButton + " ");
                                        _strHtml.AppendLine("</div>");
                                        if ((_nSlotCount > 1))
                                        {
                                            sleft += _nSlotCount;
                                        }
                                        _sTag = "";
                                        _iMCCount = _iMCCount + 1;
                                    }
                                    else
                                    {
                                        _bBooked = false;
                                        string appviewclass = "AppNewSlot gray WCPer";

                                        _sTag = _sTag + " data-mode='F'";
                                        _sTag = _sTag + " data-date='" + _objgen.GetDateString(sDate, "dd/MM/yyyy") + "'";
                                        _sTag = _sTag + " data-ecod='" + _sched["MachineCode"].ToString() + "'";
                                        _sTag = _sTag + " data-doc='" + Strings.StrConv(Conversions.ToString(_sched["MachineName"]), VbStrConv.ProperCase, 0) + "'";
                                        _sTag = _sTag + " data-slot='" + dtTimeStart.ToString("HH:mm", CultureInfo.InvariantCulture) + "-" + _sched["SlotDuation"] + "'";
                                        _sTag = _sTag + " data-token='" + Conversions.ToString(sleft) + "'";
                                        _sTag = _sTag + " data-rights='" + _strAppointmentRights + "'";

                                        DateTime parseDate2;
                                        if(DateTime.TryParseExact(sDate.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture) + " " + dtTimeStart.ToString("HH:mm:ss", CultureInfo.InvariantCulture), "dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal, out parseDate2))
                                        {
                                            {
                                                if (DateTime.Compare(parseDate2, DateTime.Now) >= 0)
                                                    appviewclass += " NewEvent";
                                            }
                                        }

                                        _strHtml.AppendLine("<div id='AppNewSlot" + Conversions.ToString(_iMCCount) + "_" + _sched["MachineCode"].ToString() + "' " + _sTag + " class='" + appviewclass+ "'  >" + dtTimeStart.ToString("HH:mm", CultureInfo.InvariantCulture));
                                        _strHtml.AppendLine("</div>");
                                        _nSlotCount = 1;
                                        slotpos = _nSlotCount;
                                        _sTag = "";
                                        _iMCCount = _iMCCount + 1;
                                    }
                                }
                            }
                            else
                            {
                                _sFilter = "[EQ_CODE]='" + _sched["MachineCode"].ToString() + "' and ";
                                _sFilter = _sFilter + Conversions.ToString(Conversion.Val(dtFromTime.ToString("HHmm", CultureInfo.InvariantCulture))) + " >= [ApBk_AppNFrom] and ";
                                _sFilter = _sFilter + Conversions.ToString(Conversion.Val(dtTotime.ToString("HHmm", CultureInfo.InvariantCulture))) + " <= [ApBk_AppNTo]  ";
                                _sFilter = _sFilter + " and [BOOK_CANCEL]='N'";
                                _drApp = dtAppointment.Select((_sFilter));
                                int _iCount = _drApp.Count();
                                if ((_iCount > 0))
                                {
                                    _bBooked = true;
                                    nSlotCount = Convert.ToInt32(DateAndTime.DateDiff(DateInterval.Minute, Convert.ToDateTime(_drApp[0]["BOOK_FRMTIME"]),  Convert.ToDateTime(_drApp[0]["BOOK_TOTIME"]),
			                FirstDayOfWeek.Sunday, FirstWeekOfYear.Jan1));  

                                    _nSlotCount = Conversions.ToInteger(Operators.DivideObject(nSlotCount, _sched["SlotDuation"]));
                                    slotpos = _nSlotCount;
                                    string _sImg;
                                    _sImg = "";
                                    if (Operators.ConditionalCompareObjectEqual(_drApp[0]["CONFIRMAPP"], "Y", false))
                                    {
                                        _sImg = "<img src='../img/confirm.png' border='0'  class='Confirmed' />";
                                    }

                                 
                                    string _Remark = _drApp[0]["PTC_NAME"].ToString();

                                    _sTag = _sTag + " data-mode='AS'";
                                    _sTag = _sTag + " data-date='" + _objgen.GetDateString(sDate, "dd/MM/yyyy") + "'";
                                    _sTag = _sTag + " data-ecod='" + _sched["MachineCode"].ToString() + "'";
                                    _sTag = _sTag + " data-doc='" + Strings.StrConv(Conversions.ToString(_sched["MachineName"]), VbStrConv.ProperCase, 0) + "'";
                                    _sTag = _sTag + " data-app='" + _drApp[0]["BK_SLNO"].ToString() + "'";
                                    _sTag = _sTag + " data-slot='" + dtTimeStart.ToString("HH:mm", CultureInfo.InvariantCulture) + "-" + _sched["SlotDuation"] + "'";
                                    _sTag = _sTag + " data-token='" + Conversions.ToString(sleft) + "'";
                                    _sTag = _sTag + " data-arrived='" + _drApp[0]["PTC_MARK"] + "'";
                                    _sTag = _sTag + " data-rights='" + _strAppointmentRights + "'";

                                    if (!Information.IsDBNull((_drApp[0]["PTC_MARK"])))
                                    {
                                        _sImg = _sImg + "<img src='../img/Arrived.png' border='0' class='Arrived' title='Patient Arrived' >";
                                    }
                                    if (Operators.ConditionalCompareObjectEqual(_drApp[0]["EMERGENCY_MARK"], "Y", false))
                                    {
                                        _sImg = _sImg + "<img src='../img/emergency.png' border='0'   />";
                                    }

                                    if (_nSlotCount > 1)
                                    {
                                        _sTag = _sTag + " style='height:" + Conversions.ToString((nTotalWidth * _nSlotCount - 14)) + "px;'";
                                    }

                                    string appviewclass = "AppEditSlot app WCPer ";
                                    DateTime parseDate;
                                    if (DateTime.TryParseExact(sDate.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture) + " " + dtTimeStart.ToString("HH:mm:ss", CultureInfo.InvariantCulture), "dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal, out parseDate))
                                    {
                                        parseDate = parseDate.AddMinutes(Convert.ToDouble(_sched["SlotDuation"]));
                                        if (DateTime.Compare(parseDate, DateTime.Now) >= 0)
                                            appviewclass += " EditEvent";
                                    }

                                    string IOButton = "";
                                    if (!Information.IsDBNull((_drApp[0]["IP_NO"])))
                                    {
                                        IOButton = "----" + " <div class='IOButtonLeft'>IP</div>";
                                    }
                                    _strHtml.AppendLine("<div id='AppNewSlot" + Conversions.ToString(_iMCCount) + "_" + _sched["MachineCode"].ToString() + "' " + _sTag + " class='" + appviewclass  + "'  >" + _sImg + "<span class='AppTime'>" + dtTimeStart.ToString("HH:mm", CultureInfo.InvariantCulture) + "</span> - " + HttpUtility.HtmlEncode(Strings.StrConv(_Remark, VbStrConv.ProperCase, 0)) + IOButton + " ");
                                    _strHtml.AppendLine("</div>");
                                    if ((_nSlotCount > 1))
                                    {
                                        sleft += _nSlotCount;
                                    }
                                    _sTag = "";
                                    _iMCCount = _iMCCount + 1;
                                }
                                else
                                {
                                    _bBooked = false;
                                    string appviewclass = "AppNewSlot gray WCPer";

                                    _sTag = _sTag + " data-mode='F'";
                                    _sTag = _sTag + " data-date='" + _objgen.GetDateString(sDate, "dd/MM/yyyy") + "'";
                                    _sTag = _sTag + " data-ecod='" + _sched["MachineCode"].ToString() + "'";
                                    _sTag = _sTag + " data-doc='" + Strings.StrConv(Conversions.ToString(_sched["MachineName"]), VbStrConv.ProperCase, 0) + "'";
                                    _sTag = _sTag + " data-slot='" + dtTimeStart.ToString("HH:mm", CultureInfo.InvariantCulture) + "-" + _sched["SlotDuation"] + "'";
                                    _sTag = _sTag + " data-token='" + Conversions.ToString(sleft) + "'";
                                    _sTag = _sTag + " data-rights='" + _strAppointmentRights + "'";

                                    DateTime parseDate3;
                                    if (DateTime.TryParseExact(sDate.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture) + " " + dtTimeStart.ToString("HH:mm:ss", CultureInfo.InvariantCulture), "dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal, out parseDate3))
                                    {
                                        if (DateTime.Compare(parseDate3, DateTime.Now) >= 0)
                                            appviewclass += " NewEvent";
                                    }
                                    
                                    _strHtml.AppendLine("<div id='AppNewSlot" + Conversions.ToString(_iMCCount) + "_" + _sched["MachineCode"].ToString() + "' " + _sTag + " class='" + appviewclass + "'  >" + dtTimeStart.ToString("HH:mm", CultureInfo.InvariantCulture));
                                    _strHtml.AppendLine("</div>");
                                    _nSlotCount = 1;
                                    slotpos = _nSlotCount;
                                    _sTag = "";
                                    _iMCCount = _iMCCount + 1;
                                }
                            }
                            _sTag = "";
                        }                        
                        _strHtml.AppendLine("<div class='WCPer'></div>");                        
                        _strHtml.AppendLine("<input type='hidden' id='txtCurPage' value='" + Conversions.ToString(nCurrentPage) + "'/>");
                        _strHtml.AppendLine("<input type='hidden' id='txtPageCount' value='" + Conversions.ToString((Math.Ceiling((double)nCnt / nDisplayCount) - 1)) + "'/>");
                        _strHtml.AppendLine("<input type='hidden' id='txtCurDate' value='" + sDate.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture) + "'/>");
                        if (Operators.CompareString(lastCode, "", false) == 0)
                        {
                            _strHtml.AppendLine(" </div>");
                            _strHtml.AppendLine(" </div>");
                        }
                        else if (_iCG == 1)
                        {
                            _strHtml.AppendLine(" </div>");
                            _strHtml.AppendLine(" </div>");
                        }
                        else if (schedulecount == _iCG - 1)
                        {
                            _strHtml.AppendLine(" </div>");
                            _strHtml.AppendLine(" </div>");
                        }

                        
                    }
                    _strMachineCodes = _strMachineCodes + _sched["MachineCode"].ToString() + ",";
                    schedulecount = schedulecount + 1;
                }

            }
            _strMachineCodes = _strMachineCodes.TrimEnd(',');

            #endregion

            _strRight.AppendLine(FillAppSummary(dtAppointment, sDate, sDate, _strMachineCodes));

            _objData = new Dictionary<string, string>();
            _objData.Add("MainData", _strHtml.ToString());
            _objData.Add("RightData", _strRight.ToString());



            return _objData;
        }
        catch (Exception ex)
        {
            GenFunction Obj = new GenFunction();
            Obj.AddToLogFile("Method : " + System.Reflection.MethodInfo.GetCurrentMethod().Name + " , Exception: " + ex.Message + " Exception Path : " + System.Web.HttpContext.Current.Request.RawUrl, ex, "", "");
            
            _objData = new Dictionary<string, string>();
            _objData.Add("MainData", "Failed To Display Data");
            _objData.Add("RightData", "Failed To Display Data");

            return _objData;
        }
    }

    [WebMethod()]
    public static Dictionary<string, string> FillMachineSchedule_New(Dictionary<string, string> paramData)
    {
        DateTime sDate = default(DateTime);
        CssdBLL objCssd = new CssdBLL();
        DataTable dtMachineSchedule, dtAppBlock, dtAppointment;
        GenFunction _objgen = new GenFunction();
        dtMachineSchedule = new DataTable();
        dtAppBlock = new DataTable();
        dtAppointment = new DataTable();
        MenuBLL _objMenu;
        StringBuilder _strHtml = new StringBuilder();
        StringBuilder _strRight = new StringBuilder();
        DateTime dtTimeStart;
        bool _bBooked;
        string _strAppointmentRights;
        string _strMachineCodes = "";
        DataRow[] _drApp, _drAppSlotBlock;
        Dictionary<string, string> _objData;

        int curCol = 0;
        int sleft = 0;
        int nCurrentPage = 0;
        int nDisplayCount = 0;
        int nSlotCount = 0;
        int nTotalWidth = 0;
        int _nSlotCount;
        int slotpos = 0;
        string _sTag = "";
        int nCnt;
        string _sFilter = "";
        _objMenu = new MenuBLL();
        DataTable _dtMenu = new DataTable();
        _strAppointmentRights = "";
        nTotalWidth = 27;
        _nSlotCount = 1;
        _bBooked = false;
        IFormatProvider _CIformat = CultureInfo.CreateSpecificCulture("en-GB").DateTimeFormat;

        try
        {
            _objgen.CheckSession();
            if (Operators.CompareString(paramData["Date"], "", false) == 0)
            {
                sDate = DateTime.Today;
            }
            else if (!_objgen.ConvertToDate(paramData["Date"], ref sDate, "dd/MM/yyyy"))
            {
                sDate = DateTime.Today;
            }

            dtMachineSchedule = objCssd.GetScheduleForMachine(paramData["Machines"], sDate, sDate, Conversions.ToString(System.Web.HttpContext.Current.Session["HoCode"]));
            dtAppointment = objCssd.GetAppointmentForMachine(paramData["Machines"],  sDate, sDate, Conversions.ToString(System.Web.HttpContext.Current.Session["HoCode"]));
            dtAppBlock = objCssd.GetAppSlotBlockingForMachine(paramData["Machines"], sDate, sDate);

            _dtMenu = _objMenu.GetUserMenuData(Conversions.ToString(System.Web.HttpContext.Current.Session["HoCode"]), Conversions.ToString(System.Web.HttpContext.Current.Session["UserCode"]), Conversions.ToString(System.Web.HttpContext.Current.Session["UserName"]), "RD", "S", "");
            
                if (_dtMenu.Select("[CMENU_UNIQUEID]='CREATEAPP'").Count() == 1)
                    _strAppointmentRights = _strAppointmentRights + "A,";
                if (_dtMenu.Select("[CMENU_UNIQUEID]='EDITAPP'").Count() == 1)
                    _strAppointmentRights = _strAppointmentRights + "E,";
                if (_dtMenu.Select("[CMENU_UNIQUEID]='VIEWAPP'").Count() == 1)
                    _strAppointmentRights = _strAppointmentRights + "V,";
                if (_dtMenu.Select("[CMENU_UNIQUEID]='CANCELAPP'").Count() == 1)
                    _strAppointmentRights = _strAppointmentRights + "CA,";
                if (_dtMenu.Select("[CMENU_UNIQUEID]='PRINTAPPSLIP'").Count() == 1)
                    _strAppointmentRights = _strAppointmentRights + "PR,";
                if (_dtMenu.Select("[CMENU_UNIQUEID]='APPARRIVAL'").Count() == 1)
                    _strAppointmentRights = _strAppointmentRights + "AR,";
                if (_dtMenu.Select("[CMENU_UNIQUEID]='APPCCP'").Count() == 1)
                    _strAppointmentRights = _strAppointmentRights + "CCP,";
                if (_dtMenu.Select("[CMENU_UNIQUEID]='BLOCKAPP'").Count() == 1)
                    _strAppointmentRights = _strAppointmentRights + "B,";
                if (_dtMenu.Select("[CMENU_UNIQUEID]='UNBLOCKAPP'").Count() == 1)
                    _strAppointmentRights = _strAppointmentRights + "U,";

            if (dtMachineSchedule.Rows.Count == 0)
            {
                return null;
            }
            nCnt = dtMachineSchedule.DefaultView.ToTable(true, "MachineCode").Rows.Count;

            nCurrentPage = Conversions.ToInteger(paramData["Page"]);
            nDisplayCount = Conversions.ToInteger(paramData["DisplayCount"]);

            #region "Schedule Display"

            string AvailableMachines = paramData["Machines"];

            string[] _sMachineCodes = AvailableMachines.Split(',');
            string lastCode = "";
            int _iCG = 0;
            int _iUnlockSlots = 0;

            _iUnlockSlots = Conversions.ToInteger(System.Configuration.ConfigurationManager.AppSettings["UnLockSlotsinRadiologyApp"]);

            int schedulecount = 0;
            int _iMC = 1;
            for (int _j = _iMC; _j <= _sMachineCodes.Length - 1; _j++)
            {

                _iCG = dtMachineSchedule.Select("Machinecode='" + _sMachineCodes[_j].ToString().Replace("'", "''") + "'").Count();
                lastCode = "";
                int _iMCCount = 0;
                schedulecount = 0;

                DataRow[] _dr = dtMachineSchedule.Select("Machinecode='" + _sMachineCodes[_j].ToString().Replace("'", "''") + "' and FromTime is not null");
                for (int _i = 0; _i <= _dr.Length - 1; _i++)
                {
                    DataRow _sched = _dr[_i];
                    //---------------------------------------------------------
                    //Create schedule machines header
                    //---------

                    curCol = curCol + 1;
                    if (_i > 0 & _iCG > 1)
                    {

                        curCol = curCol - 1;
                    }

                    if (curCol >= nCurrentPage * nDisplayCount + 1 & curCol < nCurrentPage * nDisplayCount + 1 + nDisplayCount)
                    {
                        nSlotCount = Conversions.ToInteger(Interaction.IIf((nCnt < nDisplayCount), nCnt, nDisplayCount));
                        dtTimeStart = Conversions.ToDate(_sched["FromTime"]);
                        if (Operators.CompareString(lastCode, "", false) == 0 | _iCG == 1)
                        {
                            _strHtml.Append("<div class='divDocOuter' style='width:" + Interaction.IIf((nCnt < nDisplayCount), Conversion.Int(100d / nCnt), Conversion.Int(100d / nDisplayCount)) + "%'>");
                            _strHtml.AppendLine("<div title='" + Strings.StrConv(Conversions.ToString(_sched["MachineName"]), VbStrConv.ProperCase, 0) + "' class='DoctorHead'>" + Strings.StrConv(Conversions.ToString(_sched["MachineName"]), VbStrConv.ProperCase, 0) + "</div>");
                            _strHtml.AppendLine("    <div class='DocDiv' id='DocDiv" + Conversions.ToString(curCol) + "'>");
                            lastCode = Conversions.ToString(_sched["Machinecode"]);


                        }
                        else
                        {
                            _strHtml.AppendLine("    <div class='blue WCPer'> Next Schedule </div>");
                        }

                        nSlotCount = Convert.ToInt32(DateAndTime.DateDiff(DateInterval.Minute, Convert.ToDateTime(_sched["FromTime"]), Convert.ToDateTime(_sched["ToTime"]),
                            FirstDayOfWeek.Sunday, FirstWeekOfYear.Jan1));

                        if (Operators.ConditionalCompareObjectEqual(_sched["SlotDuation"], 0, false))
                        {
                            _sched["SlotDuation"] = 1;
                        }

                        _nSlotCount = Conversions.ToInteger(Operators.DivideObject(nSlotCount, _sched["SlotDuation"]));
                        for (int _intSlots = 0, _nSlotTotal = _nSlotCount; _intSlots <= _nSlotTotal - 1; _intSlots++)
                        {
                            if (_intSlots != 0)
                            {
                                dtTimeStart = dtTimeStart.AddMinutes(Conversions.ToDouble(Operators.MultiplyObject(_sched["SlotDuation"], slotpos)));
                            }

                            if (Operators.ConditionalCompareObjectGreaterEqual(dtTimeStart, _sched["ToTime"], false))
                                break;
                            sleft += 1;

                            string _sSlotDate = Strings.Format(sDate, "dd/MM/yyyy") + " " + dtTimeStart.ToString("HH:mm", CultureInfo.InvariantCulture);
                            DateTime dtFromTime = Convert.ToDateTime(_sSlotDate, _CIformat);
                            DateTime dtTotime = dtFromTime.AddMinutes(Conversions.ToDouble(_sched["SlotDuation"]));


                            _sFilter = "[EQ_CODE]='" + _sched["MachineCode"].ToString() + "' and ";
                            _sFilter = _sFilter + Conversions.ToString(Conversion.Val(dtFromTime.ToString("HHmm", CultureInfo.InvariantCulture))) + " >= [ApBk_AppNFrom] and ";
                            _sFilter = _sFilter + Conversions.ToString(Conversion.Val(dtTotime.ToString("HHmm", CultureInfo.InvariantCulture))) + " <= [ApBk_AppNTo] and ";
                            _sFilter = _sFilter + "[BLOCK_CANCEL]='N'";
                            _drAppSlotBlock = dtAppBlock.Select((_sFilter));
                            int _iAppBlockCount = _drAppSlotBlock.Count();
                            // Block 
                            if ((_iAppBlockCount > 0))
                            {

                                _bBooked = true;
                                nSlotCount = Convert.ToInt32(DateAndTime.DateDiff(DateInterval.Minute, Convert.ToDateTime(_drAppSlotBlock[0]["EQ_BLOCKFROMTIME"]), Convert.ToDateTime(_drAppSlotBlock[0]["EQ_BLOCKTOTIME"]),
                                   FirstDayOfWeek.Sunday, FirstWeekOfYear.Jan1));
                                _nSlotCount = Conversions.ToInteger(Operators.DivideObject(nSlotCount, _sched["SlotDuation"]));

                                slotpos = _nSlotCount;

                                string _sImg = "";
                                string _Remark = _drAppSlotBlock[0]["REMARKS"].ToString();

                                _sTag = _sTag + " data-mode='B'";
                                _sTag = _sTag + " data-date='" + _objgen.GetDateString(sDate, "dd/MM/yyyy") + "'";
                                _sTag = _sTag + " data-ecod='" + _sched["MachineCode"].ToString() + "'";
                                _sTag = _sTag + " data-doc='" + Strings.StrConv(Conversions.ToString(_sched["MachineName"]), VbStrConv.ProperCase, 0) + "'";
                                _sTag = _sTag + " data-app='" + _drAppSlotBlock[0]["EQ_BLOCK_NO"].ToString() + "'";
                                _sTag = _sTag + " data-slot='" + dtTimeStart.ToString("HH:mm", CultureInfo.InvariantCulture) + "-" + _sched["SlotDuation"] + "'";
                                _sTag = _sTag + " data-token='" + Conversions.ToString(sleft) + "'";
                                _sTag = _sTag + " data-rights='" + _strAppointmentRights + "'";
                                if (_nSlotCount > 1)
                                {
                                    _sTag = _sTag + " style='height:" + Conversions.ToString((nTotalWidth * _nSlotCount - 14)) + "px;'";
                                }

                                string blockclass = "appblock WCPer ";
                                DateTime immediateparseDate;
                                if (DateTime.TryParseExact(sDate.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture) + " " + Convert.ToDateTime(_drAppSlotBlock[0]["EQ_BLOCKTOTIME"]).ToString("HH:mm:ss", CultureInfo.InvariantCulture), "dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal, out immediateparseDate))
                                {
                                    immediateparseDate = immediateparseDate.AddMinutes(Convert.ToDouble(_sched["SlotDuation"]));
                                    if (_iUnlockSlots == 1)
                                    {
                                        if (DateTime.Compare(immediateparseDate.Date, DateTime.Now.Date) == 0)
                                            blockclass += " UnBlockEvent";
                                    }
                                    else if (DateTime.Compare(immediateparseDate, DateTime.Now) >= 0)
                                        blockclass += " UnBlockEvent";
                                }

                                _strHtml.AppendLine("<div id='Blk" + Conversions.ToString(_iMCCount) + "_" + _sched["MachineCode"].ToString() + "' " + _sTag + " class='" + blockclass + "'  >" + _sImg + "<span class='AppTime'>" + dtTimeStart.ToString("HH:mm", CultureInfo.InvariantCulture) + "</span> - " + HttpUtility.HtmlEncode(Strings.StrConv(_Remark, VbStrConv.ProperCase, 0)) + " ");
                                _strHtml.AppendLine("</div>");
                                if ((_nSlotCount > 1))
                                {
                                    sleft += _nSlotCount;
                                }
                                _sTag = "";
                                _iMCCount = _iMCCount + 1;
                            }
                            else if (Operators.ConditionalCompareObjectEqual(_sched["ISBREAK"], "Y", false))
                            {
                                if (Conversions.ToBoolean(Operators.AndObject(Operators.CompareObjectGreaterEqual(dtTimeStart, _sched["BreakStartTime"], false), Operators.CompareObjectLess(dtTimeStart, _sched["BreakEndTime"], false))))
                                {
                                    _bBooked = true;
                                    nSlotCount = Convert.ToInt32(DateAndTime.DateDiff(DateInterval.Minute, Convert.ToDateTime(_sched["BreakStartTime"]), Convert.ToDateTime(_sched["BreakEndTime"]),
                    FirstDayOfWeek.Sunday, FirstWeekOfYear.Jan1));
                                    _nSlotCount = Conversions.ToInteger(Operators.DivideObject(nSlotCount, _sched["SlotDuation"]));

                                    slotpos = _nSlotCount;


                                    if ((_nSlotCount > 1))
                                    {
                                        sleft += _nSlotCount;
                                    }
                                    _sTag = "";
                                    if (_nSlotCount > 1)
                                    {
                                        _sTag = " style='height:" + Conversions.ToString((nTotalWidth * _nSlotCount - 12)) + "px;'";
                                    }

                                    _strHtml.AppendLine("<div class='blue WCPer' " + _sTag + ">" + dtTimeStart.ToString("HH:mm", CultureInfo.InvariantCulture) + " - Break</div>");
                                }
                                else
                                {
                                    _sFilter = "[EQ_CODE]='" + _sched["MachineCode"].ToString() + "' and ";
                                    _sFilter = _sFilter + Conversions.ToString(Conversion.Val(dtFromTime.ToString("HHmm", CultureInfo.InvariantCulture))) + " >= [ApBk_AppNFrom] and ";
                                    _sFilter = _sFilter + Conversions.ToString(Conversion.Val(dtTotime.ToString("HHmm", CultureInfo.InvariantCulture))) + " <= [ApBk_AppNTo]  ";
                                    _sFilter = _sFilter + " and [BOOK_CANCEL]='N'";
                                    _drApp = dtAppointment.Select((_sFilter));
                                    int _iCount = _drApp.Count();
                                    if ((_iCount > 0))
                                    {
                                        _bBooked = true;
                                        nSlotCount = Convert.ToInt32(DateAndTime.DateDiff(DateInterval.Minute, Convert.ToDateTime(_drApp[0]["BOOK_FRMTIME"]), Convert.ToDateTime(_drApp[0]["BOOK_TOTIME"]),
                                 FirstDayOfWeek.Sunday, FirstWeekOfYear.Jan1));

                                        _nSlotCount = Conversions.ToInteger(Operators.DivideObject(nSlotCount, _sched["SlotDuation"]));
                                        slotpos = _nSlotCount;
                                        string _sImg;
                                        _sImg = "";
                                        if (Operators.ConditionalCompareObjectEqual(_drApp[0]["CONFIRMAPP"], "Y", false))
                                        {
                                            _sImg = "<img src='../img/confirm.png' border='0'  class='Confirmed' />";
                                        }


                                        string _Remark = _drApp[0]["PTC_NAME"].ToString();

                                        _sTag = _sTag + " data-mode='AS'";
                                        _sTag = _sTag + " data-date='" + _objgen.GetDateString(sDate, "dd/MM/yyyy") + "'";

                                        _sTag = _sTag + " data-ecod='" + _sched["MachineCode"].ToString() + "'";
                                        _sTag = _sTag + " data-doc='" + Strings.StrConv(Conversions.ToString(_sched["MachineName"]), VbStrConv.ProperCase, 0) + "'";
                                        _sTag = _sTag + " data-app='" + _drApp[0]["BK_SLNO"].ToString() + "'";
                                        _sTag = _sTag + " data-slot='" + dtTimeStart.ToString("HH:mm", CultureInfo.InvariantCulture) + "-" + _sched["SlotDuation"] + "'";
                                        _sTag = _sTag + " data-token='" + Conversions.ToString(sleft) + "'";
                                        _sTag = _sTag + " data-arrived='" + _drApp[0]["PTC_MARK"] + "'";
                                        _sTag = _sTag + " data-rights='" + _strAppointmentRights + "'";
                                        if (!Information.IsDBNull((_drApp[0]["PTC_MARK"])))
                                        {
                                            _sImg = _sImg + "<img src='../img/Arrived.png' border='0' class='Arrived' title='Patient Arrived' >";
                                        }
                                        if (Operators.ConditionalCompareObjectEqual(_drApp[0]["EMERGENCY_MARK"], "Y", false))
                                        {
                                            _sImg = _sImg + "<img src='../img/emergency.png' border='0'   />";
                                        }

                                        if (_nSlotCount > 1)
                                        {
                                            _sTag = _sTag + " style='height:" + Conversions.ToString((nTotalWidth * _nSlotCount - 14)) + "px;'";
                                        }

                                        string appviewclass;
                                        if (System.DateTime.Compare(sDate, DateTime.Now.Date) > 0)
                                        {
                                            appviewclass = "AppEditSlot app WCPer FutureApp";
                                        }
                                        else
                                        {
                                            appviewclass = "AppEditSlot app WCPer ";
                                        }

                                        DateTime parseDate;
                                        if (DateTime.TryParseExact(sDate.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture) + " " + dtTimeStart.ToString("HH:mm:ss", CultureInfo.InvariantCulture), "dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal, out parseDate))
                                        {
                                            parseDate = parseDate.AddMinutes(Convert.ToDouble(_sched["SlotDuation"]));
                                            if (_iUnlockSlots == 1)
                                            {
                                                if (DateTime.Compare(parseDate.Date, DateTime.Now.Date) >= 0)
                                                    appviewclass += " EditEvent";
                                            }
                                            else if (DateTime.Compare(parseDate, DateTime.Now) >= 0)
                                                appviewclass += " EditEvent";
                                        }


                                        string IOButton = "";
                                        if (!Information.IsDBNull((_drApp[0]["IP_NO"])))
                                        {
                                            IOButton = "----" + " <div class='IOButtonLeft'>IP</div>";
                                        }
                                        if (!Information.IsDBNull((_drApp[0]["pttype"])))
                                        {
                                            if (Operators.ConditionalCompareObjectEqual(_drApp[0]["pttype"], "VI", false))
                                            {
                                                _sImg = _sImg + "<img src='img/vip.png' border='0' style='margin-top: 0%;float:left;' class='ImgVIP' />";
                                            }
                                            else if (Operators.ConditionalCompareObjectEqual(_drApp[0]["pttype"], "VV", false))
                                            {
                                                _sImg = _sImg + "<img src='img/vvip.png' border='0'  style='margin-top: 0%;float:left;' class='ImgVVIP'   />";
                                            }
                                        }
                                        _strHtml.AppendLine("<div id='AppNewSlot" + Conversions.ToString(_iMCCount) + "_" + _sched["MachineCode"].ToString() + "' " + _sTag + " class='" + appviewclass + "'  >" + _sImg + "<span class='AppTime'>" + dtTimeStart.ToString("HH:mm", CultureInfo.InvariantCulture) + "</span> - " + HttpUtility.HtmlEncode(Strings.StrConv(_Remark, VbStrConv.ProperCase, 0)) + IOButton + " ");
                                        _strHtml.AppendLine("</div>");
                                        if ((_nSlotCount > 1))
                                        {
                                            sleft += _nSlotCount;
                                        }
                                        _sTag = "";
                                        _iMCCount = _iMCCount + 1;
                                    }
                                    else
                                    {
                                        _bBooked = false;
                                        string appviewclass;
                                        if (System.DateTime.Compare(sDate, DateTime.Now.Date) > 0)
                                        {
                                            appviewclass = "AppNewSlot gray WCPer FutureApp";
                                        }
                                        else
                                        {
                                            appviewclass = "AppNewSlot gray WCPer";
                                        }

                                        _sTag = _sTag + " data-mode='F'";
                                        _sTag = _sTag + " data-date='" + _objgen.GetDateString(sDate, "dd/MM/yyyy") + "'";
                                        _sTag = _sTag + " data-ecod='" + _sched["MachineCode"].ToString() + "'";
                                        _sTag = _sTag + " data-doc='" + Strings.StrConv(Conversions.ToString(_sched["MachineName"]), VbStrConv.ProperCase, 0) + "'";
                                        _sTag = _sTag + " data-slot='" + dtTimeStart.ToString("HH:mm", CultureInfo.InvariantCulture) + "-" + _sched["SlotDuation"] + "'";
                                        _sTag = _sTag + " data-token='" + Conversions.ToString(sleft) + "'";
                                        _sTag = _sTag + " data-rights='" + _strAppointmentRights + "'";

                                        DateTime parseDate3;
                                        if (DateTime.TryParseExact(sDate.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture) + " " + dtTimeStart.ToString("HH:mm:ss", CultureInfo.InvariantCulture), "dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal, out parseDate3))
                                        {
                                            if (_iUnlockSlots == 1)
                                            {
                                                if (DateTime.Compare(parseDate3.Date, DateTime.Now.Date) >= 0)
                                                    appviewclass += " NewEvent";
                                            }
                                            else if (DateTime.Compare(parseDate3, DateTime.Now) >= 0)
                                                appviewclass += " NewEvent";
                                        }                                                                       
                                        _strHtml.AppendLine("<div id='AppNewSlot" + Conversions.ToString(_iMCCount) + "_" + _sched["MachineCode"].ToString() + "' " + _sTag + " class='" + appviewclass + "'  >" + dtTimeStart.ToString("HH:mm", CultureInfo.InvariantCulture));
                                        _strHtml.AppendLine("</div>");
                                        _nSlotCount = 1;
                                        slotpos = _nSlotCount;
                                        _sTag = "";
                                        _iMCCount = _iMCCount + 1;
                                    }
                                }
                            }
                            else
                            {
                                _sFilter = "[EQ_CODE]='" + _sched["MachineCode"].ToString() + "' and ";
                                _sFilter = _sFilter + Conversions.ToString(Conversion.Val(dtFromTime.ToString("HHmm", CultureInfo.InvariantCulture))) + " >= [ApBk_AppNFrom] and ";
                                _sFilter = _sFilter + Conversions.ToString(Conversion.Val(dtTotime.ToString("HHmm", CultureInfo.InvariantCulture))) + " <= [ApBk_AppNTo]  ";
                                _sFilter = _sFilter + " and [BOOK_CANCEL]='N'";
                                _drApp = dtAppointment.Select((_sFilter));
                                int _iCount = _drApp.Count();
                                if ((_iCount > 0))
                                {
                                    _bBooked = true;
                                    nSlotCount = Convert.ToInt32(DateAndTime.DateDiff(DateInterval.Minute, Convert.ToDateTime(_drApp[0]["BOOK_FRMTIME"]), Convert.ToDateTime(_drApp[0]["BOOK_TOTIME"]),
                    FirstDayOfWeek.Sunday, FirstWeekOfYear.Jan1));

                                    _nSlotCount = Conversions.ToInteger(Operators.DivideObject(nSlotCount, _sched["SlotDuation"]));
                                    slotpos = _nSlotCount;
                                    string _sImg;
                                    _sImg = "";
                                    if (Operators.ConditionalCompareObjectEqual(_drApp[0]["CONFIRMAPP"], "Y", false))
                                    {
                                        _sImg = "<img src='../img/confirm.png' border='0'  class='Confirmed' />";
                                    }


                                    string _Remark = _drApp[0]["PTC_NAME"].ToString();

                                    _sTag = _sTag + " data-mode='AS'";
                                    _sTag = _sTag + " data-date='" + _objgen.GetDateString(sDate, "dd/MM/yyyy") + "'";
                                    _sTag = _sTag + " data-ecod='" + _sched["MachineCode"].ToString() + "'";
                                    _sTag = _sTag + " data-doc='" + Strings.StrConv(Conversions.ToString(_sched["MachineName"]), VbStrConv.ProperCase, 0) + "'";
                                    _sTag = _sTag + " data-app='" + _drApp[0]["BK_SLNO"].ToString() + "'";
                                    _sTag = _sTag + " data-slot='" + dtTimeStart.ToString("HH:mm", CultureInfo.InvariantCulture) + "-" + _sched["SlotDuation"] + "'";
                                    _sTag = _sTag + " data-token='" + Conversions.ToString(sleft) + "'";
                                    _sTag = _sTag + " data-arrived='" + _drApp[0]["PTC_MARK"] + "'";
                                    _sTag = _sTag + " data-rights='" + _strAppointmentRights + "'";

                                    if (!Information.IsDBNull((_drApp[0]["PTC_MARK"])))
                                    {
                                        _sImg = _sImg + "<img src='../img/Arrived.png' border='0' class='Arrived' title='Patient Arrived' >";
                                    }
                                    if (Operators.ConditionalCompareObjectEqual(_drApp[0]["EMERGENCY_MARK"], "Y", false))
                                    {
                                        _sImg = _sImg + "<img src='../img/emergency.png' border='0'   />";
                                    }

                                    if (_nSlotCount > 1)
                                    {
                                        _sTag = _sTag + " style='height:" + Conversions.ToString((nTotalWidth * _nSlotCount - 14)) + "px;'";
                                    }

                                    string appviewclass = "AppEditSlot app WCPer ";
                                    DateTime parseDate;
                                    if (DateTime.TryParseExact(sDate.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture) + " " + dtTimeStart.ToString("HH:mm:ss", CultureInfo.InvariantCulture), "dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal, out parseDate))
                                    {
                                        parseDate = parseDate.AddMinutes(Convert.ToDouble(_sched["SlotDuation"]));
                                        if (_iUnlockSlots == 1)
                                        {
                                            if (DateTime.Compare(parseDate.Date, DateTime.Now.Date) >= 0)
                                                appviewclass += " EditEvent";
                                        }
                                        else if (DateTime.Compare(parseDate, DateTime.Now) >= 0)
                                            appviewclass += " EditEvent";
                                    }

                                    string IOButton = "";
                                    if (!Information.IsDBNull((_drApp[0]["IP_NO"])))
                                    {
                                        IOButton = "----" + " <div class='IOButtonLeft'>IP</div>";
                                    }
                                    if (!Information.IsDBNull((_drApp[0]["pttype"])))
                                    {
                                        if (Operators.ConditionalCompareObjectEqual(_drApp[0]["pttype"], "VI", false))
                                        {
                                            _sImg = _sImg + "<img src='img/vip.png' border='0' style='margin-top: 0%;float:left;' class='ImgVIP' />";
                                        }
                                        else if (Operators.ConditionalCompareObjectEqual(_drApp[0]["pttype"], "VV", false))
                                        {
                                            _sImg = _sImg + "<img src='img/vvip.png' border='0'  style='margin-top: 0%;float:left;' class='ImgVVIP'   />";
                                        }
                                    }
                                    _strHtml.AppendLine("<div id='AppNewSlot" + Conversions.ToString(_iMCCount) + "_" + _sched["MachineCode"].ToString() + "' " + _sTag + " class='" + appviewclass + "'  >" + _sImg + "<span class='AppTime'>" + dtTimeStart.ToString("HH:mm", CultureInfo.InvariantCulture) + "</span> - " + HttpUtility.HtmlEncode(Strings.StrConv(_Remark, VbStrConv.ProperCase, 0)) + IOButton + " ");
                                    _strHtml.AppendLine("</div>");
                                    if ((_nSlotCount > 1))
                                    {
                                        sleft += _nSlotCount;
                                    }
                                    _sTag = "";
                                    _iMCCount = _iMCCount + 1;
                                }
                                else
                                {
                                    _bBooked = false;
                                    string appviewclass = "AppNewSlot gray WCPer";

                                    _sTag = _sTag + " data-mode='F'";
                                    _sTag = _sTag + " data-date='" + _objgen.GetDateString(sDate, "dd/MM/yyyy") + "'";
                                    _sTag = _sTag + " data-ecod='" + _sched["MachineCode"].ToString() + "'";
                                    _sTag = _sTag + " data-doc='" + Strings.StrConv(Conversions.ToString(_sched["MachineName"]), VbStrConv.ProperCase, 0) + "'";
                                    _sTag = _sTag + " data-slot='" + dtTimeStart.ToString("HH:mm", CultureInfo.InvariantCulture) + "-" + _sched["SlotDuation"] + "'";
                                    _sTag = _sTag + " data-token='" + Conversions.ToString(sleft) + "'";
                                    _sTag = _sTag + " data-rights='" + _strAppointmentRights + "'";

                                    DateTime parseDate3;
                                    if (DateTime.TryParseExact(sDate.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture) + " " + dtTimeStart.ToString("HH:mm:ss", CultureInfo.InvariantCulture), "dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal, out parseDate3))
                                    {
                                        if (_iUnlockSlots == 1)
                                        {
                                            if (DateTime.Compare(parseDate3.Date, DateTime.Now.Date) >= 0)
                                                appviewclass += " NewEvent";
                                        }
                                        else if (DateTime.Compare(parseDate3, DateTime.Now) >= 0)
                                            appviewclass += " NewEvent";
                                    }

                                    _strHtml.AppendLine("<div id='AppNewSlot" + Conversions.ToString(_iMCCount) + "_" + _sched["MachineCode"].ToString() + "' " + _sTag + " class='" + appviewclass + "'  >" + dtTimeStart.ToString("HH:mm", CultureInfo.InvariantCulture));
                                    _strHtml.AppendLine("</div>");
                                    _nSlotCount = 1;
                                    slotpos = _nSlotCount;
                                    _sTag = "";
                                    _iMCCount = _iMCCount + 1;
                                }
                            }
                            _sTag = "";
                        }
                        _strHtml.AppendLine("<div class='WCPer'></div>");
                        _strHtml.AppendLine("<input type='hidden' id='txtCurPage' value='" + Conversions.ToString(nCurrentPage) + "'/>");
                        _strHtml.AppendLine("<input type='hidden' id='txtPageCount' value='" + Conversions.ToString((Math.Ceiling((double)nCnt / nDisplayCount) - 1)) + "'/>");
                        _strHtml.AppendLine("<input type='hidden' id='txtCurDate' value='" + sDate.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture) + "'/>");
                        if (Operators.CompareString(lastCode, "", false) == 0)
                        {
                            _strHtml.AppendLine(" </div>");
                            _strHtml.AppendLine(" </div>");
                        }
                        else if (_iCG == 1)
                        {
                            _strHtml.AppendLine(" </div>");
                            _strHtml.AppendLine(" </div>");
                        }
                        else if (schedulecount == _iCG - 1)
                        {
                            _strHtml.AppendLine(" </div>");
                            _strHtml.AppendLine(" </div>");
                        }
                    }
                    _strMachineCodes = _strMachineCodes + _sched["MachineCode"].ToString() + ",";
                    schedulecount = schedulecount + 1;
                }

            }
            _strMachineCodes = _strMachineCodes.TrimEnd(',');

            #endregion

            _strRight.AppendLine(FillAppSummary(dtAppointment, sDate, sDate, _strMachineCodes));

            _objData = new Dictionary<string, string>();
            _objData.Add("MainData", _strHtml.ToString());
            _objData.Add("RightData", _strRight.ToString());

            return _objData;
        }
        catch (Exception ex)
        {
            GenFunction Obj = new GenFunction();
            Obj.AddToLogFile("Method : " + System.Reflection.MethodInfo.GetCurrentMethod().Name + " , Exception: " + ex.Message + " Exception Path : " + System.Web.HttpContext.Current.Request.RawUrl, ex, "", "");

            _objData = new Dictionary<string, string>();
            _objData.Add("MainData", "Failed To Display Data");
            _objData.Add("RightData", "Failed To Display Data");

            return _objData;
        }
    }

    private void FillMachineSchedule(string Hospital, string sDate, string sMachines, int nCurrentPage = 0, int nDisplayCount = 7, bool bShowScheduledDoctors = true)
    {
        CssdBLL objCssd = new CssdBLL();
        AppointmentBLL objApp = new AppointmentBLL();
        DataTable dtMachineSchedule, dtAppBlock, dtAppointment;
        GenFunction _objgen = new GenFunction();
        dtMachineSchedule = new DataTable();
        dtAppBlock = new DataTable();
        dtAppointment = new DataTable();
        List<DoctorDto> lstDoctor = new List<DoctorDto>();
        DoctorBLL objDoc = new DoctorBLL();
        AppBlockBLL objAppBlock = new AppBlockBLL();

        StringBuilder _strHtml = new StringBuilder();
        UserRightsDto objSecu = new UserRightsDto();

        string _sFilter = "";
        DateTime dtDate = default(DateTime);
        DateTime dtTimeStart = default(DateTime);
        bool _bBooked;
        int nCnt;


        int curCol = 0;
        int sleft = 0;
        int nSlotCount = 0;
        int nTotalWidth = 0;
        int slotpos = 0;

        slotpos = 1;
        nTotalWidth = 27;
        _bBooked = false;

        try
        {
            if (Operators.CompareString(sDate, "", false) == 0)
            {
                dtDate = System.DateTime.Today;
            }
            else if (!_objgen.ConvertToDate(sDate, ref dtDate, "dd/MM/yyyy"))
            {
                dtDate = System.DateTime.Today;
            }

            Hospital = Conversions.ToString(Session["HoCode"]);

            dtMachineSchedule = objCssd.GetScheduleForMachine(sMachines, dtDate, dtDate, Conversions.ToString(Session["HoCode"]));
          
            dtAppointment = objApp.GetAppointmentAsDt(sMachines, dtDate, dtDate, Hospital);
            dtAppBlock = objAppBlock.GetAppSlotBlockingForDoctor(Hospital, sMachines, dtDate, dtDate);


            if (bShowScheduledDoctors == true)
            {
                string prevDocCode = "";
                foreach (DataRow _sched in dtMachineSchedule.Select("", "[DocCode]"))
                {
                    DoctorDto objDoctor = new DoctorDto();
                    if (prevDocCode != Conversions.ToString(_sched["DocCode"]))
                    {
                        objDoctor.DoCode = Conversions.ToString(_sched["DocCode"]);
                        objDoctor.DocName = Conversions.ToString(_sched["DocName"]);
                        objDoctor.Speciality = Conversions.ToString(_sched["Speciality"]);
                        prevDocCode = objDoctor.DoCode;
                        lstDoctor.Add(objDoctor);
                    }
                }
            }
            else
            {
                DoctorDto objDoctor = new DoctorDto();
                Criteria _ObjCrt = new Criteria();
                _ObjCrt.Add("DoCode", "IN", "'" + sMachines.Replace(",", "','") + "'", "");
                lstDoctor = (List<DoctorDto>)objDoc.Retrieve(_ObjCrt);
            }

            nCnt = lstDoctor.Count;
            _strHtml.Append("<div style='width:100%; overflow:auto'>");
            curCol = 0;
            foreach (DoctorDto objDoctor in lstDoctor)
            {
                curCol = curCol + 1;            
                if (curCol >= nCurrentPage * nDisplayCount + 1 & curCol < nCurrentPage * nDisplayCount + 1 + nDisplayCount)
                {
                    nSlotCount = Conversions.ToInteger(Interaction.IIf((nCnt < nDisplayCount), nCnt, nDisplayCount));
                    _strHtml.Append("<div class='divDocOuter' style='width:" + Interaction.IIf((nCnt < nDisplayCount), Conversion.Int(100d / nCnt), Conversion.Int(100d / nDisplayCount)) + "%'>");
                    _strHtml.AppendLine("<div title='Dr. " + Strings.StrConv(objDoctor.DocName.Trim() + " (" + objDoctor.Speciality.Trim(), VbStrConv.ProperCase, 0) + ")' class='DoctorHead'>Dr. " + Strings.StrConv(objDoctor.DocName.Trim() + " (" + objDoctor.Speciality.Trim(), VbStrConv.ProperCase, 0) + ")</div>");
                    _strHtml.AppendLine("    <div class='DocDiv' id='DocDiv" + Conversions.ToString(curCol) + "'>");
                    slotpos = 1;
                    sleft = 1;
                    _bBooked = false;
                    foreach (DataRow _sched in dtMachineSchedule.Select("[DocCode]='" + objDoctor.DoCode + "'"))
                    {
                        _bBooked = true;
                        dtTimeStart = Conversions.ToDate(_sched["fromTime"]);

                        if (!Information.IsDBNull(_sched["ScheduleTitle"]))
                        {
                            _strHtml.AppendLine("<div class='SchTitleDiv'>" + Strings.Trim(Conversions.ToString(_sched["ScheduleTitle"])) + "</div>");
                        }

                        while (Operators.ConditionalCompareObjectLessEqual(dtTimeStart, _sched["ToTime"], false))
                        {
                            sleft = sleft + 1;
                            _sFilter = "[AB_DoctorCode]='" + objDoctor.DoCode + "' and ";
                            _sFilter = _sFilter + Conversions.ToString(Conversion.Val(dtTimeStart.ToString("HHmm", CultureInfo.InvariantCulture))) + " >= [AB_AppNFrom] and ";
                            _sFilter = _sFilter + Conversions.ToString(Conversion.Val(dtTimeStart.ToString("HHmm", CultureInfo.InvariantCulture))) + " <= [AB_AppNTo] ";

                            DataRow[] _drAppSlotBlock = dtAppBlock.Select((_sFilter));
                            int _iAppBlockCount = _drAppSlotBlock.Count();

                            if ((_iAppBlockCount > 0))
                            {
                                nSlotCount = Convert.ToInt32(DateAndTime.DateDiff(DateInterval.Minute, Conversions.ToDate(_drAppSlotBlock[0]["AB_AppFrom"]), Conversions.ToDate(_drAppSlotBlock[0]["AB_AppTo"]),
                                    FirstDayOfWeek.Sunday, FirstWeekOfYear.Jan1));
                                slotpos = Conversions.ToInteger(Operators.AddObject(Operators.DivideObject(nSlotCount, _sched["SlotDuation"]), 1));
                                var _sTag = " data-date='" + _sched["datestring"] + "'";
                                _sTag = Conversions.ToString((Operators.ConcatenateObject(_sTag + " data-doc='", _sched["DocCode"]) + "'"));
                                _sTag = _sTag + " data-slot='" + dtTimeStart.ToString("HH:mm", CultureInfo.InvariantCulture) + "'";

                                _sTag = Conversions.ToString((Operators.ConcatenateObject(_sTag + " data-Sch='", _sched["ScheduleCode"]) + "'"));

                                _sTag = _sTag + " data-mode='B'";
                                _sTag = Conversions.ToString((Operators.ConcatenateObject(_sTag + " data-app='", _drAppSlotBlock[0]["APBLK_NO"]) + "'"));
                                _sTag = _sTag + " id='divSlot" + dtDate.ToString("yyyyMMdd", CultureInfo.InvariantCulture) + dtTimeStart.ToString("HHmm", CultureInfo.InvariantCulture) + Conversions.ToString(sleft) + Conversions.ToString(curCol) + "'";
                                _sTag = _sTag + " data-token='" + Conversions.ToString(sleft) + "'";
                               
                                if (slotpos > 1)
                                {
                                    _sTag = _sTag + " style='height:" + Conversions.ToString((nTotalWidth * slotpos - 14)) + "px;'";
                                }

                                string blockclass = "appblock WCPer ";
                                if (Conversions.ToBoolean(objSecu.Delete))
                                {
                                    DateTime parseDate;
                                    if (DateTime.TryParseExact(dtDate.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture) + " " + Convert.ToDateTime(_drAppSlotBlock[0]["AB_AppTo"]).ToString("HH:mm:ss", CultureInfo.InvariantCulture), "dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal, out parseDate))
                                    {
                                        parseDate = parseDate.AddMinutes(Convert.ToDouble(_sched["SlotDuation"]));
                                        if (DateTime.Compare(parseDate, DateTime.Now) >= 0)
                                            blockclass += " UnBlockEvent";
                                    }
                                }
                                _strHtml.AppendLine("<div " + _sTag + " class='" + blockclass + "'>" + "<span class='AppTime'>" + dtTimeStart.ToString("HH:mm", CultureInfo.InvariantCulture) + "</span> - " + HttpUtility.HtmlEncode(_drAppSlotBlock[0]["AB_BlockRemarks"].ToString()));
                                _strHtml.AppendLine("</div>");
                                if ((slotpos > 1))
                                {
                                    sleft = sleft + slotpos - 1;
                                }
                            }

                            if (slotpos == 0)
                            {
                                slotpos = 1;
                            }
                            dtTimeStart = dtTimeStart.AddMinutes(Conversions.ToDouble(Operators.MultiplyObject(_sched["SlotDuation"], slotpos)));
                        }
                        _strHtml.AppendLine("<div class='WCPer' style='height:50px;float:left;'>&nbsp;</div>");
                    }
                    if (!_bBooked)
                    {
                        _strHtml.AppendLine("    <div class='DocDiv' style='text-align: center;background-color: rgba(235, 235, 235, 0.62); width:100%' id='Doc01Div'>");
                        _strHtml.AppendLine("No Schedule");
                        _strHtml.AppendLine("    </div>");
                    }
                    _bBooked = false;
                    _strHtml.AppendLine("    </div>");
                    _strHtml.AppendLine("</div>");
                }
            }

            _strHtml.AppendLine(FillAppSummary(dtAppointment, dtDate, dtDate, sMachines));
            _strHtml.AppendLine("<input type='hidden' id='txtCurPage' value='" + Conversions.ToString(nCurrentPage) + "'/>");
            _strHtml.AppendLine("<input type='hidden' id='txtPageCount' value='" + Conversions.ToString((Math.Ceiling((double)nCnt / nDisplayCount) - 1)) + "'/>");
            _strHtml.AppendLine("<input type='hidden' id='txtCurDate' value='" + dtDate.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture) + "'/>");
            _strHtml.AppendLine("</div>");
            Response.Write(_strHtml.ToString());
        }
        catch (Exception ex)
        {
            _objgen.AddToLogFile("Method : " + System.Reflection.MethodInfo.GetCurrentMethod().Name + " , Exception: " + ex.Message + " Exception Path : " + System.Web.HttpContext.Current.Request.RawUrl, ex, "", "");
            Response.Write("Failed to Display Machine Schedules.");
        }
    }

    private static string FillAppSummary(DataTable _dtApp, DateTime dFromdate, DateTime dToDate, string MachCode = "")
    {
        StringBuilder _strHtml = new StringBuilder();
        int nCount = 0;

        _strHtml.AppendLine("   <h1 class='AppStatus'>Appointment Summary</h1>");

        nCount = _dtApp.Select("[BOOK_CANCEL]='N'").Count();
        var _sTag = "style='cursor:pointer;' onclick=\"AppointmentDetails('APP','" + dFromdate.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture) + "','" + dToDate.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture) + "');\"";
        _strHtml.AppendLine("   <h1 class='Label'>Appointments</h1>");
        _strHtml.AppendLine("   <h1 class='Values' " + Interaction.IIf((nCount > 0), _sTag, "") + " >" + Conversions.ToString(nCount) + "</h1>");

        nCount = _dtApp.Select("[PT_NO] is null and [BOOK_CANCEL]='N'").Count();
        _sTag = "style='cursor:pointer;' onclick=\"AppointmentDetails('NEW','" + dFromdate.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture) + "','" + dToDate.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture) + "');\"";
        _strHtml.AppendLine("   <h1 class='Label'>New Patients</h1>");
        _strHtml.AppendLine("   <h1 class='Values' " + Interaction.IIf((nCount > 0), _sTag, "") + " >" + Conversions.ToString(nCount) + "</h1>");


        nCount = _dtApp.Select("[PTC_CONFIRM]='Y' and [BOOK_CANCEL]='N'").Count();
        _sTag = "style='cursor:pointer;' onclick=\"AppointmentDetails('CON','" + dFromdate.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture) + "','" + dToDate.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture) + "');\"";
        _strHtml.AppendLine("   <h1 class='Label'>Confirmed</h1>");
        _strHtml.AppendLine("   <h1 class='Values' " + Interaction.IIf((nCount > 0), _sTag, "") + " >" + Conversions.ToString(nCount) + "</h1>");

        nCount = _dtApp.Select("[BOOK_CANCEL]='Y'").Count();
        _sTag = "style='cursor:pointer;' onclick=\"AppointmentDetails('CAN','" + dFromdate.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture) + "','" + dToDate.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture) + "');\"";
        _strHtml.AppendLine("   <h1 class='Label'>Cancelled</h1>");
        _strHtml.AppendLine("   <h1 class='Values' " + Interaction.IIf((nCount > 0), _sTag, "") + " >" + Conversions.ToString(nCount) + "</h1>");

        _strHtml.AppendLine(" <input type='hidden' id='txtSelectedDoctors' value='" + MachCode + "'>");

        return _strHtml.ToString();
    }
    #endregion
}
