using System.Windows;

namespace QualaLor
{
    /// <summary>
    /// Procedimentos de controles usados ao mesmo tempo por código WinForms e WPF.
    /// </summary>
    public static class CControlesMistos
    {
        /// <summary>
        /// Trata o clique em um item do menu de contexto criado por
        /// CControlesWPF.AdicionaMenuDeContextoWPF_Pt. A Tag do item escolhe a ação: salvar em PNG a
        /// imagem de controle ou a da janela inteira (o arquivo é pedido em uma SaveFileDialog do
        /// WinForms), imprimir a imagem de controle, fechar a janela ou fechá-la e encerrar o
        /// programa. controle é o elemento WPF (Grid, StackPanel, Border, GroupBox, Viewport3D...)
        /// cuja imagem se quer. O título da janela, que MensageiroMenuItemWPF troca pelo texto do
        /// item, volta ao original quando a janela continua aberta.
        /// </summary>
        public static void MenuMisto(object controle, Window janela, object sender)
        {
            string strTituloJanela = janela.Title;
            EnumMenuItemTAG_WPF_Pt enumItem = (EnumMenuItemTAG_WPF_Pt)CControlesWPF.MensageiroMenuItemWPF(janela, sender);

            if (enumItem == EnumMenuItemTAG_WPF_Pt.SalvarImagem)
                CForm.SalvaImagemDeControlePNG(controle);
            else if (enumItem == EnumMenuItemTAG_WPF_Pt.SalvarImagemJanela)
                CForm.SalvaImagemDeControlePNG(janela);
            else if (enumItem == EnumMenuItemTAG_WPF_Pt.Imprimir)
                CForm.ImprimeImagemDeControle(controle);
            else if (enumItem == EnumMenuItemTAG_WPF_Pt.FecharJanela)
            {
                janela.Close();
                return;
            }
            else if (enumItem == EnumMenuItemTAG_WPF_Pt.FecharPrograma)
            {
                CControlesWPF.FechaJanelasSecundariaEPrincipalWPF(janela);
                return;
            }

            janela.Title = strTituloJanela;
        }
    }
}
