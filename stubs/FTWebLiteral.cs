// Stand-in for FTWebControl.FTWebLiteral, a control library that can't be had: a plain Literal.
namespace FTWebControl
{
    public class FTWebLiteral : System.Web.UI.WebControls.Literal
    {
    }
}
