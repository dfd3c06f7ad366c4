using System.Data;

namespace Cylaza.Mediware.CAS.Core
{
    public class MenuBLL
    {
        // A row (CMENU_UNIQUEID) for each menu item granted to the user at that hospital in that module and menu type.
        public DataTable GetUserMenuData(string hoCode, string userCode, string userName, string module, string menuType, string extra)
        {
            return DataAccess.GetDataTable(
                "SELECT CMENU_UNIQUEID FROM UserMenuRights WHERE HoCode = @ho AND UserCode = @user AND Module = @module AND MenuType = @type",
                "", new string[0], "@ho", hoCode ?? "", "@user", userCode ?? "", "@module", module, "@type", menuType);
        }
    }
}
