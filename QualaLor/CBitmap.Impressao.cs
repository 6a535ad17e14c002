using System.Drawing.Printing;
using System.Windows.Forms;

namespace QualaLor
{
    public partial class CBitmap
    {
        #region Impressão
        /// <summary>
        /// Imprime esta imagem (uma página, CForm.ImprimeImagem) depois do diálogo de impressão,
        /// aberto sobre a forma dada; cancelar o diálogo não imprime nada.
        /// </summary>
        public void ImprimeImagem(Form forma)
        {
            using (PrintDocument pd = new PrintDocument())
            using (PrintDialog pDialog = new PrintDialog { Document = pd })
            {
                pd.PrintPage += (sender, e) => CForm.ImprimeImagem(this, e);
                if (pDialog.ShowDialog(forma) == DialogResult.OK)
                    pd.Print();
            }
        }
        #endregion Impressão
    }
}
