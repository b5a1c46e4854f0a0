using System;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace appSignFastClientCSharp
{
    /// <summary>
    /// Modal wait dialog: shows the text, runs the action off the UI thread and closes itself when
    /// the action ends.
    /// </summary>
    public partial class frmEsperaFirmando : Form
    {
        private Action accion;

        public frmEsperaFirmando(Action accion, string mensaje)
        {
            InitializeComponent();
            this.accion = accion;
            lblMensaje.Text = mensaje;
        }

        private void frmEsperaFirmando_Shown(object sender, EventArgs e)
        {
            Task.Run(accion).ContinueWith(tarea =>
            {
                if (tarea.Exception != null)
                {
                    Console.WriteLine(tarea.Exception.InnerException.StackTrace);
                }
                BeginInvoke(new Action(Close));
            });
        }
    }
}
