// Stand-in for the .NET Framework's Microsoft.VisualBasic, which Mono here does not ship:
// only the members the form uses. MsgBox shows a modal Windows Forms message box and returns the answer.
namespace Microsoft.VisualBasic
{
    public enum MsgBoxStyle
    {
        YesNo = System.Windows.Forms.MessageBoxButtons.YesNo
    }

    public enum MsgBoxResult
    {
        Yes = System.Windows.Forms.DialogResult.Yes,
        No = System.Windows.Forms.DialogResult.No
    }

    public static class Interaction
    {
        public static MsgBoxResult MsgBox(object prompt, MsgBoxStyle buttons = 0)
        {
            // Only the button bits of the style reach MessageBox.Show here.
            // Microsoft.VisualBasic's MsgBox also reads icon, default-button and modality bits
            // from the same style, and this cast would pass those bits on as buttons.
            return (MsgBoxResult)System.Windows.Forms.MessageBox.Show(prompt.ToString(), System.Windows.Forms.Application.ProductName, (System.Windows.Forms.MessageBoxButtons)buttons);
        }
    }
}

namespace Microsoft.VisualBasic.CompilerServices
{
    [System.AttributeUsage(System.AttributeTargets.Class)]
    public sealed class DesignerGeneratedAttribute : System.Attribute
    {
    }
}
