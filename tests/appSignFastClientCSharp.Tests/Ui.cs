using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using appSignFastClientCSharp;

/// <summary>
/// Helpers that drive the forms as the user would.
/// </summary>
public static class Ui
{
    /// <summary>
    /// Each test runs on its own STA thread, so that a form's Application.Exit does not reach the
    /// next tests.
    /// </summary>
    public static void enHilo(Action prueba)
    {
        Exception error = null;
        Thread hilo = new Thread(() =>
        {
            // No Windows Forms synchronization context: Mono resumes its http calls on it, so a
            // synchronous call from the UI thread of a long-lived test process can wait forever.
            WindowsFormsSynchronizationContext.AutoInstall = false;
            try { prueba(); }
            catch (Exception ex) { error = ex is TargetInvocationException ? ex.InnerException : ex; }
        });
        hilo.SetApartmentState(ApartmentState.STA);
        hilo.Start();
        if (!hilo.Join(TimeSpan.FromMinutes(3)))
        {
            throw new TimeoutException();
        }
        if (error != null)
        {
            ExceptionDispatchInfo.Capture(error).Throw();
        }
    }

    /// <summary>
    /// The built program, started with mono.
    /// </summary>
    public static Process iniciar(string argumento)
    {
        return Process.Start(new ProcessStartInfo("mono", Entorno.programa("src", "appSignFastClientCSharp") + (argumento == null ? "" : " \"" + argumento + "\"")) { UseShellExecute = false });
    }

    /// <summary>
    /// Waits up to a minute for a visible window with that title and returns its X id.
    /// </summary>
    public static string ventana(string titulo)
    {
        using (Process busqueda = Process.Start(new ProcessStartInfo("timeout", "60 xdotool search --sync --onlyvisible --name \"^" + titulo + "$\"") { UseShellExecute = false, RedirectStandardOutput = true }))
        {
            string identificador = busqueda.StandardOutput.ReadLine();
            busqueda.WaitForExit();
            Thread.Sleep(1000);
            return identificador;
        }
    }

    /// <summary>
    /// Calls a form's private event handler.
    /// </summary>
    public static void pulsar(Form formulario, string manejador, EventArgs argumentos = null)
    {
        formulario.GetType().GetMethod(manejador, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(formulario, new object[] { null, argumentos ?? EventArgs.Empty });
    }

    /// <summary>
    /// Picks the certificate with that alias in the form's list, as a click on it does.
    /// </summary>
    public static void elegir(Form formulario, string alias)
    {
        campo<ListView>(formulario, "lstViewCertificados").Items.Cast<ListViewItem>().Single(item => item.Text == alias).Selected = true;
        pulsar(formulario, "lstViewCertificados_Click");
    }

    public static T campo<T>(object objeto, string nombre)
    {
        return (T)objeto.GetType().GetField(nombre, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(objeto);
    }

    /// <summary>
    /// While alive, handles each modal dialog that opens (the wait dialog aside): records the text
    /// of message boxes, hands the others to alAbrir, and closes them.
    /// </summary>
    public class Dialogos : IDisposable
    {
        public readonly List<string> mensajes = new List<string>();
        private readonly List<Form> atendidos = new List<Form>();
        private readonly System.Windows.Forms.Timer reloj = new System.Windows.Forms.Timer();

        public Dialogos(Action<Form> alAbrir = null)
        {
            reloj.Interval = 100;
            reloj.Tick += (s, e) =>
            {
                foreach (Form dialogo in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible && !(f is frmEsperaFirmando) && !atendidos.Contains(f)).ToList())
                {
                    atendidos.Add(dialogo);
                    if (dialogo.GetType().Name == "MessageBoxForm")
                    {
                        mensajes.Add(campo<string>(dialogo, "msgbox_text"));
                    }
                    else if (alAbrir != null)
                    {
                        alAbrir(dialogo);
                    }
                    dialogo.Close();
                }
            };
            reloj.Start();
        }

        public void Dispose()
        {
            reloj.Dispose();
        }
    }
}
