using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace QualaLor
{
    public partial class CForm : Form
    {
        #region Campos
        /// <summary>
        /// Window captions shown while a job runs and when it ends; set by CriaLegsJan and its siblings.
        /// </summary>
        public string strExecucao, strFim;
        /// <summary>
        /// Set when a context menu asked to shut the application down after the window closes.
        /// </summary>
        public bool bFecharAplicativo;
        /// <summary>
        /// Captions of the radio buttons offered by OperacaoMascara3D_Crb, in the order Mascara3D_Apaga,
        /// Mascara3D_Contorno, Mascara3D_AdicionaIdNovo.
        /// </summary>
        public static string[] strsNomesOperacoesMascara3D = { "Máscara3D: Apaga", "Máscara3D: Contorno", "Máscara3D: Adiciona Id Novo" };
        public SortedList<string, PhantomSgiFromTwoSgi> sortedOperacaoMascara3D = new SortedList<string, PhantomSgiFromTwoSgi>();
        /// <summary>
        /// File extensions (without the dot) of each format, read from the enums' Description attributes.
        /// </summary>
        public static EnumDescripionDictionary<EnumImageFormat> dicionarioFormatoImagem = new EnumDescripionDictionary<EnumImageFormat>();
        public static EnumDescripionDictionary<EnumTextFormat> dicionarioFormatoTexto = new EnumDescripionDictionary<EnumTextFormat>();
        public static EnumDescripionDictionary<EnumImageFormatRENVOTRA> dicionarioFormatoImagemRENVOTRA = new EnumDescripionDictionary<EnumImageFormatRENVOTRA>();
        public static EnumDescripionDictionary<EnumTextFormat> dicFormatoTexto => dicionarioFormatoTexto;
        public static EnumDescripionDictionary<EnumImageFormatRENVOTRA> dicFormatoImagemRENVOTRA => dicionarioFormatoImagemRENVOTRA;
        public static EnumImageFormat[] vtFormatosArquivosImagem = (EnumImageFormat[])Enum.GetValues(typeof(EnumImageFormat));
        public static EnumTextFormat[] vtFormatosArquivosTexto = (EnumTextFormat[])Enum.GetValues(typeof(EnumTextFormat));
        /// <summary>
        /// Font of the PDF reports (header, table and constants).
        /// </summary>
        public static iTextSharp.text.Font fontePDF => new iTextSharp.text.Font(iTextSharp.text.Font.TIMES_ROMAN, 11, iTextSharp.text.Font.NORMAL, iTextSharp.text.BaseColor.Black);
        /// <summary>
        /// Image printed by Imprimir, and the kit drawn by ImprimirPapel.
        /// </summary>
        public CBitmap cbmpSaidaImpressao;
        public KitGraficos kitgrImpressao { get { return kitgrImpressaoGuardado is KitGraficos kit ? kit : default(KitGraficos); } set { kitgrImpressaoGuardado = value; } }
        // Kept boxed: a kitGraficos field would make CForm's layout need WPF's point collections.
        private object kitgrImpressaoGuardado;
        #endregion Campos
    }
}
