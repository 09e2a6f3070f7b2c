using System.Windows.Forms;

namespace JalvaTor.Grain.Forms.certificate
{
    /// <summary>
    /// Attaches a file with its comment to a certificate, or removes the attached one; the rest
    /// is in the designer part.
    /// </summary>
    public partial class FrmUploadFile : Form
    {
    }
}
