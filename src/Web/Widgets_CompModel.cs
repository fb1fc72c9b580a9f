using LS;

public partial class Widgets_CompModel : BaseControl
{
}
