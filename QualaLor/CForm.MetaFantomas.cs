using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace QualaLor
{
    /// <summary>
    /// Jobs of DIP's Conversões and Estudos menus that the handlers hand to the form itself, and the
    /// ProcessaESalva overloads in the forms those handlers call them.
    /// </summary>
    public partial class CForm
    {
        #region Conversões e voxelizações de meta-fantomas (TXT e OBJ)
        /// <summary>
        /// The CFantoma voxelisers read the file name from a dialog; this one carries the name already chosen.
        /// </summary>
        private static OpenFileDialog DialogoComArquivo(string strNomeCompletoArquivo) => new OpenFileDialog { FileName = strNomeCompletoArquivo };

        /// <summary>
        /// Meta-phantom TXT (organs, vertices, faces) into one SGI stack (CFantoma.ToCFantoma_OBJSGI_PlhArrayList4).
        /// </summary>
        public CFantomaSGI ConversaoOBJSGI_PlhArrayList4(Planilha plh, string strNomeCompletoArquivoTXT)
            => CFantomaSGI.ToCFantomaSGI(CFantoma.ToCFantoma_OBJSGI_PlhArrayList4(this, plh, DialogoComArquivo(strNomeCompletoArquivoTXT)));

        /// <summary>
        /// Meta-phantom TXT into one SGI stack per organ, saved by the voxeliser (CFantoma.ToCFantoma_OBJSGIs_PlhArrayList4).
        /// </summary>
        public void ConversaoTXTSGIs_Plh(Planilha plh, string strNomeCompletoArquivoTXT)
            => CFantoma.ToCFantoma_OBJSGIs_PlhArrayList4(this, plh, DialogoComArquivo(strNomeCompletoArquivoTXT));

        /// <summary>
        /// Meta-phantom TXT into one SGI stack with the contents of the listed organs
        /// (CFantoma.ToCFantoma_OBJSGI_Conteudos_PlhArrayList5).
        /// </summary>
        public CFantomaSGI Voxelizacao_Volumes_PlhArrayList5(Planilha plh, string strNomeCompletoArquivoTXT)
            => CFantomaSGI.ToCFantomaSGI(CFantoma.ToCFantoma_OBJSGI_Conteudos_PlhArrayList5(this, plh, DialogoComArquivo(strNomeCompletoArquivoTXT)));

        /// <summary>
        /// Meta-phantom TXT into the stacks of vertices, lines, planes and volumes of the listed organs, saved by the
        /// voxeliser (CFantoma.ToCFantoma_OBJSGIs_PlhArrayList5).
        /// </summary>
        public void Voxelizacao_Volumes_ETAPAS_Plh(Planilha plh, string strNomeCompletoArquivoTXT)
            => CFantoma.ToCFantoma_OBJSGIs_PlhArrayList5(this, plh, DialogoComArquivo(strNomeCompletoArquivoTXT));

        /// <summary>
        /// Meta-phantom TXT into one SGI stack with the contours of the listed organs
        /// (CFantoma.ToCFantoma_OBJSGI_Contornos_PlhArrayList5).
        /// </summary>
        public CFantomaSGI Voxelizacao_Planos_PlhArrayList5(Planilha plh, string strNomeCompletoArquivoTXT)
            => CFantomaSGI.ToCFantomaSGI(CFantoma.ToCFantoma_OBJSGI_Contornos_PlhArrayList5(this, plh, DialogoComArquivo(strNomeCompletoArquivoTXT)));

        /// <summary>
        /// TXT of real points (x, y, z) in cm into a stack. Table rows (value in cell 1): edge of the cubic voxel
        /// (cm), id of the material.
        /// </summary>
        public CFantomaSGI ConversaoTXTSGI_PlhArrayList_CM(Planilha plh, string strNomeCompletoArquivoTXT)
        {
            this.AtualizaJanelaEFixaCursorEspera(strExecucao);
            return CFantomaSGI.ToCFantomaSGI_PontosReais(CFantomaSGI.LePontosXYZ(strNomeCompletoArquivoTXT),
                CConverteWF.ToDouble(plh, 0, 1), CConverteWF.ToByte(plh, 1, 1));
        }

        /// <summary>
        /// TXT of voxel positions (x, y, z) into a stack. Table rows (value in cell 1): dimensions "colunas linhas
        /// fatias" of the stack, id of the material.
        /// </summary>
        public CFantomaSGI ConversaoTXTSGI_PlhArrayList_Pixels(Planilha plh, string strNomeCompletoArquivoTXT)
        {
            this.AtualizaJanelaEFixaCursorEspera(strExecucao);
            string[] strsDimensoes = CStringMistas.Split(CStringMistas.cEspacoBranco, ((CLinhaWF)plh.listaSaida[0])[1].Trim());
            return CFantomaSGI.ToCFantomaSGI_PontosPixels(CFantomaSGI.LePontosXYZ(strNomeCompletoArquivoTXT),
                CConverteMistas.ToInt(strsDimensoes[0]), CConverteMistas.ToInt(strsDimensoes[1]), CConverteMistas.ToInt(strsDimensoes[2]),
                CConverteWF.ToByte(plh, 1, 1));
        }

        /// <summary>
        /// SGI stack into an OBJ mesh spanning the real box of the table rows (xmin, ymin, zmin) and (xmax, ymax,
        /// zmax) (CFantomaSGI.CriaListOBJ), written to the OBJ file.
        /// </summary>
        public void ConversaoSGIOBJ_Plh(Planilha plh, string strNomeCompletoArquivoSaidaOBJ, string strNomeCompletoArquivoEntradaSGI)
        {
            if (!CStringMistas.EStringNaoNulaENaoVazia(strNomeCompletoArquivoSaidaOBJ) || !CStringMistas.EStringNaoNulaENaoVazia(strNomeCompletoArquivoEntradaSGI))
                return;
            this.AtualizaJanelaEFixaCursorEspera(strExecucao);
            System.Windows.Media.Media3D.Point3D ptr3dMin = new System.Windows.Media.Media3D.Point3D(
                CConverteWF.ToDouble(plh, 0, 1), CConverteWF.ToDouble(plh, 0, 2), CConverteWF.ToDouble(plh, 0, 3));
            System.Windows.Media.Media3D.Point3D ptr3dMax = new System.Windows.Media.Media3D.Point3D(
                CConverteWF.ToDouble(plh, 1, 1), CConverteWF.ToDouble(plh, 1, 2), CConverteWF.ToDouble(plh, 1, 3));
            CListString listaOBJ = new CFantomaSGI(strNomeCompletoArquivoEntradaSGI).CriaListOBJ(Path.GetFileName(strNomeCompletoArquivoSaidaOBJ), ptr3dMin, ptr3dMax);
            File.WriteAllLines(strNomeCompletoArquivoSaidaOBJ, listaOBJ);
        }

        /// <summary>
        /// The lines of the TXT file with each repeated point (same fields after collapsing blanks) kept once, in
        /// the order of first appearance.
        /// </summary>
        public CListString ConversaoTXTTXT_EliminaVoxelsRepetidos(string strNomeCompletoArquivoEntradaTXT)
        {
            this.AtualizaJanelaEFixaCursorEspera(strExecucao);
            CListString listaSaida = new CListString();
            HashSet<string> conjuntoVistos = new HashSet<string>();
            foreach (string strLinha in CListString.ToCListString_NaoNulas(strNomeCompletoArquivoEntradaTXT))
            {
                string strPonto = CStringMistas.StrComApenasUmEspaco(strLinha.Trim());
                if (strPonto.Length > 0 && conjuntoVistos.Add(strPonto)) listaSaida.Add(strPonto);
            }
            return listaSaida;
        }

        /// <summary>
        /// OBJ into the TXT read by the meta-phantom voxelisers. Table rows: model, vertex and face keys, old (cell
        /// 1) and new (cell 2). Lines starting with an old key get the new one; the other lines are copied (blanks
        /// collapsed). ListaRotulosNomesOrgaos.txt, beside the output, lists "rótulo nome" of every model, the
        /// rótulo being its order in the file, as the voxelisers count the organs. The TXT takes the OBJ's name with the .txt extension.
        /// </summary>
        public void CriaProcessaOBJESalvaTXT(Planilha plh, string strNomeCompletoArquivoEntradaOBJ)
        {
            this.AtualizaJanelaEFixaCursorEspera(strExecucao);
            string[] strsChavesVelhas = new string[plh.listaSaida.Count], strsChavesNovas = new string[plh.listaSaida.Count];
            for (int n = 0; n < strsChavesVelhas.Length; n++)
            {
                strsChavesVelhas[n] = ((CLinhaWF)plh.listaSaida[n])[1].Trim();
                strsChavesNovas[n] = ((CLinhaWF)plh.listaSaida[n])[2].Trim();
            }
            List<string> listaTXT = new List<string>(), listaRotulos = new List<string>();
            foreach (string strLinhaOBJ in File.ReadAllLines(strNomeCompletoArquivoEntradaOBJ))
            {
                string strLinha = CStringMistas.StrComApenasUmEspaco(strLinhaOBJ.Trim());
                if (strLinha.Length == 0) continue;
                int iEspaco = strLinha.IndexOf(' ');
                string strChave = iEspaco < 0 ? strLinha : strLinha.Substring(0, iEspaco), strResto = iEspaco < 0 ? string.Empty : strLinha.Substring(iEspaco + 1);
                int k = Array.IndexOf(strsChavesVelhas, strChave);
                if (k < 0) { listaTXT.Add(strLinha); continue; }
                if (k == 0) listaRotulos.Add(string.Format("{0} {1}", listaRotulos.Count + 1, strResto));
                listaTXT.Add(string.Format("{0} {1}", strsChavesNovas[k], strResto).TrimEnd());
            }
            File.WriteAllLines(Path.ChangeExtension(strNomeCompletoArquivoEntradaOBJ, ".txt"), listaTXT);
            File.WriteAllLines(Path.Combine(Path.GetDirectoryName(Path.GetFullPath(strNomeCompletoArquivoEntradaOBJ)), "ListaRotulosNomesOrgaos.txt"), listaRotulos);
        }
        #endregion Conversões e voxelizações de meta-fantomas (TXT e OBJ)

        #region Fantomas sintéticos e órgãos (Estudos)
        /// <summary>
        /// Stack of parallelepipeds typed or pasted in (CFantoma.FantomaParalelepipedos_FclfR).
        /// </summary>
        public CFantomaSGI FantomaParalelepipedos_Fclf(bool bColarDados, FormaCLF fclf)
            => CFantomaSGI.ToCFantomaSGI(CFantoma.FantomaParalelepipedos_FclfR(this, bColarDados, fclf));

        /// <summary>
        /// Table rows: IDVelho (contour) and IDNovo (content) in cells 0 and 1; for each pair, the content of the
        /// organ closed by the contour is created in the box of the contour (CFantomaSGI.CriaConteudo1Orgao).
        /// </summary>
        public CFantomaSGI CriaConteudosOrgaos_Plh(Planilha plh, CFantomaSGI fanEntrada)
        {
            CFantomaSGI fanSaida = fanEntrada;
            for (int n = 0; n < plh.listaSaida.Count; n++)
            {
                byte idContorno = CConverteWF.ToByte(plh, n, 0);
                this.Text = string.Format("Criando o conteúdo do órgão de contorno {0}...", idContorno);
                fanSaida = fanSaida.CriaConteudo1Orgao(CConverteWF.ToByte(plh, n, 1), idContorno, fanSaida.VoiFromIds(idContorno, 0));
            }
            return fanSaida;
        }

        /// <summary>
        /// Isodoses of a stack made from MC doses. bSemTransformarLogCT false means its tones are taken onto the
        /// logarithmic scale of the MC stacks (CFantomaSGI.TransformaLogCT) before the isodoses are drawn.
        /// </summary>
        public void FantomasSinteticosIsodoses_Fclf(bool bSemTransformarLogCT, FormaCLF fclf, CFantomaSGI fanEntrada, string strNomeArquivoSaidaSGI)
            => FantomasSinteticosIsodoses_Fclf(fclf, bSemTransformarLogCT ? fanEntrada : fanEntrada.TransformaLogCT(), strNomeArquivoSaidaSGI);
        #endregion Fantomas sintéticos e órgãos (Estudos)

        #region ProcessaESalva
        /// <summary>
        /// As the overload with a number table, for tables given as text (e.g. Matriz_RENVOTRA's masks).
        /// </summary>
        public void ProcessaESalvaRGB(AxisLabels3D[] vtszs3_JanExecucaoPadraoFim_PlhLegJanTab0, string[,] mts2dListaEntrada, string[] strsNomesColunas, fdToRGB_Plh fd)
        {
            CriaLegsJan(vtszs3_JanExecucaoPadraoFim_PlhLegJanTab0[0]);
            Planilha plh = new Planilha(this.Icon, mts2dListaEntrada, vtszs3_JanExecucaoPadraoFim_PlhLegJanTab0[1], strsNomesColunas);
            plh.ShowDialog();
            if (plh.bCalcular)
            {
                CFantomaRGB rgb = fd(plh);
                RestabeleceLegendaCursorPadroes(this.strPadrao);
                rgb.SalvaImagemRGB(this.strFim);
            }
        }
        #endregion ProcessaESalva
    }
}
