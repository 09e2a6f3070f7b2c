using System.Windows.Forms;

namespace JalvaTor.Grain.Forms.reference
{
    public partial class FrmChooseFcod : Form
    {
    }
}
