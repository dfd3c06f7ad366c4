// The controls of radiologyhome.aspx that the code-behind uses.
public partial class RD_RadiologyHome
{
    protected global::System.Web.UI.WebControls.GridView grdMachines;
    protected global::System.Web.UI.WebControls.CheckBox chkSelectAllMachines;
    protected global::System.Web.UI.WebControls.HiddenField hidCurDay;
}
