/*
 * A WPF window that asks for an SGI stack file and an OBJ output path, then converts the stack
 * into OBJ text. Which part of the stack is used depends on the clicked button's Tag: 0 for the
 * whole stack, 1 for one organ id, 2 for a space-separated id list, 3 for an id range. The OBJ
 * lines are written to disk first, and then the same file path is loaded into a 3D model. That
 * model, the four light fields and the camera fields are passed to CViewport3D to render the
 * result in viewport3dHX.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using System.IO;
using System.Drawing;
using Rectangle = System.Windows.Shapes.Rectangle;
using Color = System.Windows.Media.Color;
using Ellipse = System.Windows.Shapes.Ellipse;
using static QualaLor.CStringMistas;
using static QualaLor.CStringWF;
using static QualaLor.CConverteMistas;
using static QualaLor.CConverteWPF;
using static QualaLor.CBitmap;
using static QualaLor.CControlesWPF;
using static QualaLor.CControlesMistos;
using static QualaLor.CFantomaSGI;

namespace QualaLor
{
  public partial class PhantomViewer : Window
  {
    readonly bool bDesenhar = false; // Impede recalcular o tamanho na construção da janela.

    readonly double FOVGraus = 45; //graus
    Point3D ptr3dReferencia = new Point3D(0.5, 0.5, 0.5);

    Point3D ptr3dPosicaoCamera = new Point3D(0.5, 0.5, 3.5); // pos

    private readonly Color corMaterial = Color.FromRgb(255, 150, 050);

    /// <summary>
    /// These four lights are passed to AdicionaLuzes on every conversion. The spot light sits at
    /// (-2.5, -2.5, 4) and points down -Z, with a 45 degree outer cone and a 30 degree inner cone.
    /// </summary>
    DirectionalLight luzDirecional = new DirectionalLight(Color.FromRgb(180, 180, 180), new Vector3D(-1, -1, -1));
    AmbientLight luzAmbiental = new AmbientLight(Color.FromRgb(150, 050, 050));
    PointLight luzPontual = new PointLight(Color.FromRgb(150, 150, 150), new Point3D(2.5, 2.5, 4)); //light position
    SpotLight luzLanterna = new SpotLight(Color.FromRgb(150, 150, 150), new Point3D(-2.5, -2.5, 4), new Vector3D(0, 0, -1), 45, 30);

    private readonly SolidColorBrush pincelFundo = new SolidColorBrush(Colors.White); //background fill color //pincel

    #region "Construtores(2)"

    public PhantomViewer()
    {
      InitializeComponent();
      this.ContextMenu = AdicionaMenuDeContextoWPF_Pt( new bool[]{true,true,true,false,true}, MenuItemContextMenu_Click );
      // Setting this last means size changes raised during InitializeComponent are ignored by
      // Grid_SizeChanged.
      bDesenhar = true;
    }

    /// <summary>
    /// Chaining to this() keeps the context menu and the bDesenhar flag set before the icon is
    /// replaced with one converted from the bitmap.
    /// </summary>
    public PhantomViewer(Bitmap bmpIcone) : this() { Icon = ToImageSource(bmpIcone); }

    #endregion

    #region "Eventos WPF(2)"

    /// <summary>
    /// Context menu clicks pass the viewport and this window to MenuMisto.
    /// </summary>
    private void MenuItemContextMenu_Click(object sender, RoutedEventArgs e) => MenuMisto(viewport3dHX, this, sender);

    private void Button_Click(object sender, RoutedEventArgs e)
    {
      if (sender is Button)
      {
        // The viewport stays hidden while the dialogs and the conversion run, and any previous
        // scene is cleared. It is made visible again only after the OBJ file has been written.
        if (viewport3dHX.Visibility == Visibility.Visible) viewport3dHX.Visibility = Visibility.Hidden;
        if (viewport3dHX.Children.Count > 1) viewport3dHX.Children.Clear();
        Button b = sender as Button;
        int flagTipoSGI = ToInt(b.Tag);
        string strArqSGI = CFantomaSGI.ObtemNomeCompletoArquivoSGI_Open("Abrir uma Pilha SGI para Conversão em OBJ e Visualização...");
        if (EStringNaoNulaENaoVazia(strArqSGI))
        {
          string strArqOBJ = CStringWF.ObtemNomeCompletoArquivoTexto_Save(EnumTextFormat.obj, "Salvar o FANTOMA convertido em OBJ como...");
          if (EStringNaoNulaENaoVazia(strArqOBJ))
          {
            string strNomeBaseArqOBJ = CStringWF.ObtemNomeBaseMaisExtensao(strArqOBJ, EnumTextFormat.obj);
            CFantomaSGI fantomaSGI_Entrada = new CFantomaSGI(strArqSGI);
            // This fixed value of 512 is the first argument to ConverteSGIParaListaOBJ.
            double staresPorIsovalor = 512;
            // The stack may be replaced here by a filtered one. A false result, such as a
            // cancelled dialog, ends the handler without writing anything.
            if (this.ObtemSGI(flagTipoSGI, ref fantomaSGI_Entrada))
            {
              Mouse.OverrideCursor = Cursors.Wait;
              try
              {
                CListString oLS1_CanaisOBJ = fantomaSGI_Entrada.ConverteSGIParaListaOBJ(staresPorIsovalor, strNomeBaseArqOBJ);
                // The instance disposed here is whichever one ObtemSGI left in the reference,
                // which may not be the one created above.
                fantomaSGI_Entrada.Dispose();
                StreamWriter oSWT1 = CListString.CriaEscritorArquivoTexto(strArqOBJ);
                for (int i = 0; i < oLS1_CanaisOBJ.Count; i++)
                  oSWT1.WriteLine(oLS1_CanaisOBJ[i]);
                oSWT1.Flush();
                // The writer is closed before strArqOBJ is handed to ConstruirModelo3D, so the
                // model is built from the complete file.
                oSWT1.Close();
                if (viewport3dHX.Visibility == Visibility.Hidden) viewport3dHX.Visibility = Visibility.Visible;
                Model3DGroup mdl3dMainGroup;
                Model3D mdl3dAuxModel = CViewport3D.ConstruirModelo3D(corMaterial, strArqOBJ, viewport3dHX);
                CViewport3D.AdicionaLuzes(luzDirecional, luzAmbiental, luzPontual, luzLanterna, out mdl3dMainGroup);
                // The camera is placed 3 units along Z from the reference point (0.5, 0.5, 0.5)
                // and uses a 45 degree field of view.
                CViewport3D.MostraFantoma(FOVGraus, ptr3dReferencia, ptr3dPosicaoCamera, pincelFundo, mdl3dMainGroup, mdl3dAuxModel, ref viewport3dHX);
              }
              finally
              {
                // The wait cursor is cleared even if the conversion, the file write or the
                // rendering throws.
                Mouse.OverrideCursor = null;
              }
            }
            else return;
          }
        }
      }
    }

    #endregion

    #region "Eventos WPF_Controles(Janela)(1)"

    private void Grid_SizeChanged(object sender, SizeChangedEventArgs e)
    {
      // Outside construction, every grid resize copies the actual size into Width and Height.
      if (bDesenhar == true)
      {
        // Faz o tamanho da janela igual ao que foi real mas não impede a redução-ampliação.
        this.Width = this.ActualWidth;
        this.Height = this.ActualHeight;
      }
    }

    #endregion

    #region "Métodos(1)"

    /// <summary>
    /// Returns false only when a dialog is not confirmed, or when CriaSgiVisual3D returns false for
    /// flag 0. On success with flags 1 to 3, the caller's reference is replaced with a new filtered
    /// stack.
    /// </summary>
    private bool ObtemSGI(int flagTipoSGI, ref CFantomaSGI fanSGIEntrada)
    {
      if (flagTipoSGI == 0)
      {
        return fanSGIEntrada.CriaSgiVisual3D((byte)1, (byte)0);
      }
      else
      {
        // The space character is the separator used to split the id list typed for flag 2.
        char cChr32 = cEspacoBranco;
        if (flagTipoSGI == 1)
        { // Uma região do órgão
          SizeColunaLinhaFatiaWPF objItW1 = new SizeColunaLinhaFatiaWPF(
            this.Icon, 0.9, "Imagem 3D da superfície de um órgão", "Id do órgão:", "17");
          objItW1.ShowDialog();
          if (objItW1.bCalcular == true)
          {
            Mouse.OverrideCursor = Cursors.Wait;
            try
            {
              // The organ id typed in the dialog (default 17) is cast to byte before the volume of
              // interest is built.
              byte btIdOrgaoDesejado = (byte)objItW1.valorX_Obj;
              VolumeOfInterest voiSGI = new VolumeOfInterest(fanSGIEntrada, btIdOrgaoDesejado, true);
              fanSGIEntrada = voiSGI.ToCFantomaVoiSGI();
            }
            finally
            {
              Mouse.OverrideCursor = null;
            }
          }
          else return false;
        }
        else if (flagTipoSGI == 2)
        { // Regiões do corpo
          SizeColunaLinhaFatiaWPF objItW2 = new SizeColunaLinhaFatiaWPF(
            this.Icon, 1.9, "Imagem 3D da superfície de uma coleção de órgãos (ids separados por espaço)", "Ids:", "4 5 12 13 14 15 16 17 20 24 26 39 89 90 91 95 97 99 100 102 109 110 111 120 124");
          objItW2.ShowDialog();
          if (objItW2.bCalcular == true)
          {
            Mouse.OverrideCursor = Cursors.Wait;
            try
            {
              // The ids are read from the static SizeColunaLinhaFatiaWPF.listaObject3D rather than
              // from objItW2. For example, the default text "4 5 12" becomes the bytes {4, 5, 12}.
              byte[] btArrDesejado = ToArray1DByte(cChr32, SizeColunaLinhaFatiaWPF.listaObject3D[0].ToString());
              fanSGIEntrada = fanSGIEntrada.CriaSgiVisual3D((byte)1, (byte)0, btArrDesejado);
            }
            finally
            {
              Mouse.OverrideCursor = null;
            }
          }
          else return false;

        }
        else if (flagTipoSGI == 3)
        { // Regiões do corpo de id mínimo até id máximo
          SizeColunaLinhaFatiaWPF objItW3 = new SizeColunaLinhaFatiaWPF(this.Icon, 1.5, "Imagem 3D da superfície de uma coleção de órgãos rotulados por ids em sequência", new double[] { 100, 186 }, new string[] { "IdMin: ", "IdMax: " });
          objItW3.ShowDialog();
          if (objItW3.bCalcular == true)
          {
            Mouse.OverrideCursor = Cursors.Wait;
            try
            {
              // X and Y of the dialog's point become the minimum and maximum ids, which default to
              // 100 and 186.
              byte btIdMin = (byte)objItW3.ptr2dXY_Obj.X;
              byte btIdMax = (byte)objItW3.ptr2dXY_Obj.Y;
              fanSGIEntrada = fanSGIEntrada.CriaSgiVisual3D((byte)1, (byte)0, btIdMin, btIdMax);
            }
            finally
            {
              Mouse.OverrideCursor = null;
            }
          }
          else return false;

        }
        // This is also reached for a flag value above 3, which returns true and leaves the stack
        // unchanged.
        return true;
      }
    }

    #endregion

  }
}
