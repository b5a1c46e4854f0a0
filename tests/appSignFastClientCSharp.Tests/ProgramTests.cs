using System.Diagnostics;
using Xunit;

[Collection("entorno")]
public class ProgramTests
{
    /// <summary>
    /// The collection's Entorno keeps the started program out of the machine user's certificate
    /// store.
    /// </summary>
    public ProgramTests(Entorno entorno)
    {
    }

    [Fact]
    public void SinArgumento()
    {
        using (Process programa = Ui.iniciar(null))
        {
            Entorno.ejecutar("xdotool", "key --window " + Ui.ventana("SignFastClient") + " Return");
            Assert.True(programa.WaitForExit(30000));
            Assert.Equal(0, programa.ExitCode);
        }
    }

    [Fact]
    public void BancoDePruebas()
    {
        using (Process programa = Ui.iniciar("--banco-pruebas"))
        {
            Assert.NotNull(Ui.ventana("Firma Digital"));
            programa.Kill();
        }
    }
}
