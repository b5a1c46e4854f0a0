/*
 * Edits the visible-signature options. Each property passes straight through to a control, and
 * Aceptar closes the dialog with OK through its DialogResult.
 */
using System;
using System.Windows.Forms;

namespace appSignFastClientCSharp
{
    /// <summary>
    /// Visible-signature settings. Each property reads and writes its control, so what is set before
    /// ShowDialog is shown and what the user changes comes back.
    /// </summary>
    public partial class frmConfigurarFirmaHolografica : Form
    {
        public frmConfigurarFirmaHolografica()
        {
            InitializeComponent();
            // Selecting PRIMERA here keeps Pagina from being null before the user chooses.
            cboPagina.SelectedIndex = 0;
        }

        public bool AdicionarFirmaHolografica
        {
            get { return chkAdicionarFirmaHolografica.Checked; }
            set { chkAdicionarFirmaHolografica.Checked = value; }
        }

        public string Razon
        {
            get { return txtRazon.Text; }
            set { txtRazon.Text = value; }
        }

        /// <summary>
        /// "PRIMERA" or "ULTIMA".
        /// </summary>
        public string Pagina
        {
            get { return (string)cboPagina.SelectedItem; }
            // A value not among the items keeps the current selection, while null clears it.
            set { cboPagina.SelectedItem = value; }
        }

        public int PosicionX
        {
            // The cast drops the decimal part, and the designer limits the value to 0 through
            // 10000.
            get { return (int)nudPosicionX.Value; }
            // Values outside 0 to 10000 make NumericUpDown throw ArgumentOutOfRangeException.
            set { nudPosicionX.Value = value; }
        }

        public int PosicionY
        {
            get { return (int)nudPosicionY.Value; }
            set { nudPosicionY.Value = value; }
        }

        public string RutaImagen
        {
            get { return txtRutaImagen.Text; }
            set { txtRutaImagen.Text = value; }
        }

        private void btnSeleccionarImagen_Click(object sender, EventArgs e)
        {
            // Cancelling keeps the previous path, and because the box is read-only this is the
            // only way the user can change it.
            if (dlgImagen.ShowDialog(this) == DialogResult.OK)
            {
                txtRutaImagen.Text = dlgImagen.FileName;
            }
        }
    }
}
