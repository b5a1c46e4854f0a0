/*
 * Renders each page of the PDF at the given path to a bitmap with Docnet and stacks the bitmaps as
 * picture boxes in pnlPaginas, the scrolling top-down panel built by the designer code.
 * InitializeComponent has to run first, because pnlPaginas only exists after it.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Docnet.Core;
using Docnet.Core.Models;
using Docnet.Core.Readers;

namespace appSignFastClientCSharp
{
    /// <summary>
    /// Shows the pages of a PDF file one below the other, rendered with PDFium.
    /// </summary>
    public partial class frmVisorPdf : Form
    {
        public frmVisorPdf(string ruta)
        {
            InitializeComponent();
            try
            {
                using (IDocReader lectorDocumento = DocLib.Instance.GetDocReader(ruta, new PageDimensions(800, 1100)))
                {
                    for (int pagina = 0; pagina < lectorDocumento.GetPageCount(); pagina++)
                    {
                        using (IPageReader lectorPagina = lectorDocumento.GetPageReader(pagina))
                        {
                            // GetImage returns BGRA pixels, the byte order of Format32bppArgb.
                            Bitmap imagen = new Bitmap(lectorPagina.GetPageWidth(), lectorPagina.GetPageHeight(), PixelFormat.Format32bppArgb);
                            BitmapData datos = imagen.LockBits(new Rectangle(0, 0, imagen.Width, imagen.Height), ImageLockMode.WriteOnly, imagen.PixelFormat);
                            byte[] pixeles = lectorPagina.GetImage();
                            // Copying the whole buffer into Scan0 in one block works because a
                            // 32-bit row is width times four bytes with no padding. The managed
                            // buffer and the locked bitmap therefore share one layout.
                            Marshal.Copy(pixeles, 0, datos.Scan0, pixeles.Length);
                            imagen.UnlockBits(datos);

                            PictureBox pbPagina = new PictureBox();
                            pbPagina.BackColor = Color.White;
                            // AutoSize makes each box take its bitmap's size, so the panel scrolls
                            // over full-size pages.
                            pbPagina.SizeMode = PictureBoxSizeMode.AutoSize;
                            pbPagina.Image = imagen;
                            pnlPaginas.Controls.Add(pbPagina);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, such as a file that can't be read, is written to the console only.
                // The form still opens, showing the pages added before the failure.
                Console.WriteLine(ex.Message);
                Console.WriteLine(ex.StackTrace);
            }
        }
    }
}
