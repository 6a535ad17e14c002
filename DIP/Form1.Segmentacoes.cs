/*
 * Runs the segmentation menu: the clicked item's index picks one segmentation of either a single
 * BMP image or an SGI image stack. Each branch first fills the form's shared caption fields
 * (open-dialog title, progress and end texts, parameter label and default value). It then passes a
 * caption array built from those fields, plus a segmentation method, to a ProcessaESalvaBMP or
 * ProcessaESalvaSGI overload. C# evaluates arguments left to right, so the caption array is built
 * before AbreECriaBMP or AbreECriaSGI is called with the dialog title. The segmentation method is
 * then bound to the object that call returns.
 */
using System;
using System.Windows.Forms;
using System.Windows.Media.Media3D;
using QualaLor;
namespace DIP
{
    public partial class Form1: CForm
	{
#region Segmentações
        /// <summary>
        /// Indexes 12–29, 33–39 and above 42 match no branch and do nothing. A negative index
        /// enters the first branch and sets the dialog and end captions, but matches no inner case,
        /// so nothing runs.
        /// </summary>
        void MenuItemSegmentacoes_Click(object sender, EventArgs e)
        {
            int itemClicado = MensageiroMenuItemWF(sender);
            string strLegTitulo = "Segmentação " + Text;

            // Items 0–2 share the dialog title and end texts. Only the parameter label, its
            // default and the bound BMP method differ.
            if (itemClicado < 3)
            {
                strDlgLeg = "Abrir imagem a ser segmentada...";
                // The Vtszs3_… helper reads this field when it builds the caption array, so it
                // must be assigned before that call.
                szs3_JanExecucaoPadraoFim = new CSzs3D("Obtendo a imagem segmentada...", strLegTitulo, strMensagemSaidaBMP);
                if (itemClicado == 0)
                {
                    szs3_FclfLegLabelValor = new CSzs3D(strLegTitulo, "Nº CT Limiar:", "128");
                    ProcessaESalvaBMP(Vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor(), AbreECriaBMP(strDlgLeg).SegmentacaoLimiarBMP);
                }
                else if (itemClicado == 1)
                {
                    szs3_FclfLegLabelValor = new CSzs3D(strLegTitulo, "% do nº CT Máximo:", "50");
                    ProcessaESalvaBMP(Vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor(), AbreECriaBMP(strDlgLeg).SegmentacaoPercentualIdMaxBMP);
                }
                else if (itemClicado == 2)
                {
                    szs3_FclfLegLabelValor = new CSzs3D(strLegTitulo, "Ids limiares superiores (separados por espaço):", "0 64 128 255");
                    ProcessaESalvaBMP(Vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor(), AbreECriaBMP(strDlgLeg).SegmentacaoLimiares_Fclf);
                }
            }
            else if (itemClicado < 10)
            {
                if (itemClicado == 3)
                {
                    strDlgLeg = "Abrir pilha SGI para segmentação...";
                    szs3_JanExecucaoPadraoFim = new CSzs3D("Segmentando a pilha SGI de imagens pelo limiar fornecido...", strLegTitulo, strMensagemFecharSGI);
                    szs3_FclfLegLabelValor = new CSzs3D("Segmentação Limiar Usando um Tom de Cinza", "N° CT Limiar:", "128");
                    ProcessaESalvaSGI(Vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor(), AbreECriaSGI(strDlgLeg).SegmentacaoLimiarSGI_Flcf);
                }
                else if (itemClicado <= 6)
                {
                    // The loop picks the tendency measure whose legend, in upper case, appears in
                    // the form's Text. If none matches, enumMT and strLegEnumMT keep the last
                    // array entry. If the array is empty, they stay at default and an empty
                    // string.
                    EnumMedidasTendencia enumMT = default;
                    string strLegEnumMT = string.Empty;
                    for (int i = 0; i < CEstatistica.vtEnumMedidasTendencia.Length; ++i)
                    {
                        enumMT = CEstatistica.vtEnumMedidasTendencia[i];
                        strLegEnumMT = CEstatistica.dicionarioEnumMedidasTendencia[enumMT];
                        if (Text.Contains(strLegEnumMT.ToUpper()))
                            break;
                    }

                    strDlgLeg = "Abrir pilha SGI para segmentação com medidas de tendência...";
                    // strLegEnumMT is put into both the progress text and the end text. So a wrong
                    // match above also shows the wrong measure name to the user.
                    szs3_JanExecucaoPadraoFim = new CSzs3D(string.Format("Segmentando a pilha SGI com o limiar igual à {0} de cada imagem...", strLegEnumMT), Text, string.Format("A pilha SGI de imagens com limiar igual à {0} foi criada e salva.\nDeseja fechar o DIP?", strLegEnumMT));
                    // No parameter form is set up here. The chosen measure itself is passed in its
                    // place.
                    ProcessaESalvaSGI(enumMT, szs3_JanExecucaoPadraoFim, AbreECriaSGI(strDlgLeg).SegmentacaoLimiar_Enum);
                }
                else if (itemClicado <= 8)
                {
                    // This branch stores the dialog title in szs3_DlgLeg00, not strDlgLeg, because
                    // it uses a different open-and-process path.
                    szs3_DlgLeg00 = new CSzs3D("Abrir pilha SGI para segmentação com base no % do id = 255...");
                    szs3_JanExecucaoPadraoFim = new CSzs3D("Obtendo a pilha SGI segmentada com % fornecido...", Text, strMensagemFecharSGI);
                    szs3_FclfLegLabelValor = new CSzs3D("Segmentação Limiar com o Percentual para o id = 255", "% Desejado para 255:", "15,24");
                    // Item 7 gives false and item 8 gives true. The flag is the only difference
                    // between the two items.
                    bool bSimNao = itemClicado == 7 ? false : true;
                    // SegmentacaoLimiarSGI_Fclf is a Form1 member, not a method of an already
                    // opened stack. AbreCriaProcessaESalvaSGI receives the dialog title inside the
                    // caption array.
                    AbreCriaProcessaESalvaSGI(bSimNao, Vtszs3_DlgLeg00_JanExecucaoPadraoFim_FclfLegLabelValor(), SegmentacaoLimiarSGI_Fclf);
                }
                else if (itemClicado == 9)
                {
                    strDlgLeg = "Abrir pilha SGI para segmentação com base em limiares...";
                    szs3_JanExecucaoPadraoFim = new CSzs3D("Segmentando a pilha SGI de imagens com base nos limiares fornecidos...", Text, strMensagemFecharSGI);
                    szs3_FclfLegLabelValor = new CSzs3D(strLegTitulo, "Ids limiares superiores (separados por espaço):", "1 16 50 100 200 255");
                    ProcessaESalvaSGI(Vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor(), AbreECriaSGI(strDlgLeg).SegmentacaoLimiar_Fclf);
                }
            }
            else if (itemClicado == 10)
            {
                strDlgLeg = "Abrir imagem a ser segmentada...";
                szs3_JanExecucaoPadraoFim = new CSzs3D("Obtendo a imagem segmentada...", strLegTitulo, strMensagemSaidaBMP);
                szs3_FclfLegLabelValor = new CSzs3D(strLegTitulo, "Ângulo (grau):", "0");
                ProcessaESalvaBMP(Vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor(), AbreECriaBMP(strDlgLeg).SegmentacaoDeteccao);
            }
            else if (itemClicado == 11)
            {
                strDlgLeg = "Abrir pilha SGI de imagens a ser segmentada...";
                szs3_JanExecucaoPadraoFim = new CSzs3D("Obtendo a pilha SGI segmentada...", strLegTitulo, "A pilha SGI de imagens foi segmentada.\nDeseja salvá-la?");
                szs3_FclfLeg00 = new CSzs3D("Fusão de Regiões 3D - Dados de Controle");
                // The two labels pair by position with the two defaults on the next line:
                // threshold 64 and at most 4 regions.
                szs3_FclfLabels = new CSzs3D("Nº CT Limiar:", "Nº Máximo de Regiões:");
                szs3_FclfValores = new CSzs3D("64", "4");
                // The form's ptr3dLarguras_FclfTextBoxLabel field is passed ahead of the four-part
                // caption array.
                ProcessaESalvaSGI(ptr3dLarguras_FclfTextBoxLabel, Vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores(), AbreECriaSGI(strDlgLeg).SegmentacaoFusao);
            }
            else if (itemClicado == 30)
            {
                szs3_DlgLeg00 = new CSzs3D("Abrir pilha SGI para segmentação de bits...");
                // The {0} and {1} placeholders stay unformatted in the progress text, to be filled
                // by whatever formats it later. The end text states that 8 files are written, one
                // per bit.
                szs3_JanExecucaoPadraoFim = new CSzs3D("Gerando e salvando {0} de {1} arquivos SGI...", "Obtidas as " + Text, "Foram salvos 8 arquivos SGI\num para cada bit dos bytes da pilha SGI de entrada\nDeseja FECHAR O PROGRAMA?");
                // This path takes only the dialog and end captions. It has no parameter form and
                // no bound method.
                SegmentacaoBit(Vtszs3_DlgLeg00_JanExecucaoPadraoFim());
            }
            else if (itemClicado == 31)
            {
                strDlgLeg = "Abrir pilha SGI para segmentação com base em um bit dos ids...";
                szs3_JanExecucaoPadraoFim = new CSzs3D("Segmentando a pilha SGI de imagens com base em um bit dos ids...", strLegTitulo, strMensagemFecharSGI);
                // The label says positions count from 1, so the default 8 names the eighth bit.
                szs3_FclfLegLabelValor = new CSzs3D(strLegTitulo, "Posição do Bit (Offset 1):", "8");
                ProcessaESalvaSGI(Vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor(), AbreECriaSGI(strDlgLeg).SegmentacaoBit_Fclf);
            }
            else if (itemClicado == 32)
            {
                strDlgLeg = "Abrir pilha SGI para segmentação com base em um bit aleatório dos ids...";
                szs3_JanExecucaoPadraoFim = new CSzs3D("Segmentando a pilha SGI de imagens com base em um bit MC dos ids...", strLegTitulo, strMensagemFecharSGI);
                // Only the end captions are passed. No parameter is asked for.
                ProcessaESalvaSGI(szs3_JanExecucaoPadraoFim, AbreECriaSGI(strDlgLeg).SegmentacaoBit_MC);
            }
            else if (itemClicado == 40)
            {
                strDlgLeg = "Abrir a imagem a ser segmentada...";
                szs3_JanExecucaoPadraoFim = new CSzs3D("Obtendo a imagem segmentada usando o Q-Ising...", strLegTitulo, strMensagemSaidaBMP);
                szs3_FclfLegLabelValor = new CSzs3D(strLegTitulo, "Nº CT Limiar:", "128");
                szs3_CrbLeg00 = new CSzs3D("Escolha a quantidade de vizinhos");
                strsLegsRadioButton = new string[] { "Quatro", "Oito" };
                // Items 40 and 41 are identical except for this leading flag: false here, true in
                // item 41. The radio legends offer a choice of four or eight neighbours.
                ProcessaESalvaBMP(false, Vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor_CrbLeg00(), strsLegsRadioButton, AbreECriaBMP(strDlgLeg).SegmentacaoQIsing_FclfCrb);
            }
            else if (itemClicado == 41)
            {
                strDlgLeg = "Abrir a imagem a ser segmentada...";
                szs3_JanExecucaoPadraoFim = new CSzs3D("Obtendo a imagem segmentada usando o Q-Ising...", strLegTitulo, strMensagemSaidaBMP);
                szs3_FclfLegLabelValor = new CSzs3D(strLegTitulo, "Nº CT Limiar:", "128");
                szs3_CrbLeg00 = new CSzs3D("Escolha a quantidade de vizinhos");
                strsLegsRadioButton = new string[] { "Quatro", "Oito" };
                ProcessaESalvaBMP(true, Vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor_CrbLeg00(), strsLegsRadioButton, AbreECriaBMP(strDlgLeg).SegmentacaoQIsing_FclfCrb);
            }
            else if (itemClicado == 42)
            {
                strDlgLeg = "Abrir a pilha SGI de imagens a ser segmentada...";
                szs3_JanExecucaoPadraoFim = new CSzs3D("Obtendo a pilha de imagens segmentadas usando o Q-Ising...", Text, strMensagemFecharSGI);
                szs3_FclfLegLabelValor = new CSzs3D(Text, "Nº CT Limiar:", "128");
                szs3_CrbLeg00 = new CSzs3D("Escolha a quantidade de vizinhos");
                strsLegsRadioButton = new string[] { "Quatro", "Oito" };

                // This modal dialog asks for a tendency measure before the stack is opened.
                // ShowDialog blocks until it closes.
                FormaRB fRB = new FormaRB(Icon, new CSzs2D("Definindo os Ids de Saída", "Escolha uma Medida de Tendência"), CString.ToArray1DString_EnumMedidasTendencia());
                fRB.ShowDialog();
                // strLegSelecionada is read after the dialog has closed. The leading false matches
                // the flag that item 40 passes for BMP images.
                ProcessaESalvaSGI(false, Vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor_CrbLeg00(), strsLegsRadioButton, fRB.strLegSelecionada, AbreECriaSGI(strDlgLeg).SegmentacaoQIsing_FclfCrb);
                // The dialog is released only after ProcessaESalvaSGI returns, so it stays alive
                // through the whole processing step.
                LiberaEAnula(fRB);
            }
        }
#endregion
    }
}
