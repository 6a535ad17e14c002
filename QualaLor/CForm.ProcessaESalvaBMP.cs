/*
 * Drives the form's compute-and-save commands. Most public methods show the window legends, then
 * collect parameters through FormaCLF, Planilha or ColecaoRadioButton dialogs. They hand those
 * parameters to a caller-supplied delegate and pass its result to a save, show or report routine
 * along with strPadrao and strFim. A cancelled dialog (bCalcular false), or an empty save name
 * where one is checked, ends the method before the delegate runs. The AxisLabels3D arrays carry
 * legend sets by position, in the roles their parameter names list.
 * CriaProcessaESalvaImagensBinariasAjustadas_MC_Fclf differs: it filters a sorted stack of binary
 * bitmaps through a three-slice window and then corrects the total object voxel count.
 */
using System;
using System.Windows.Forms;
using System.Windows.Media.Media3D;

using ArquivosDeDados;

namespace QualaLor
{
	public partial class CForm : System.Windows.Forms.Form
	{
		#region Processa Cria Salva Imagens Binárias Ajustadas

		/// <summary>
		/// Reads from fclf the voxel percentage (index 0), the tolerance percentage (index 1) and
		/// the output name prefix (index 2). It writes one filtered output bitmap per input into
		/// the first input's folder, then adjusts the outputs when the object count is outside the
		/// tolerance.
		/// </summary>
		public void CriaProcessaESalvaImagensBinariasAjustadas_MC_Fclf( FormaCLF fclf, string[] strsNomesCompletosArquivosEntradaBMP )
		{
			// Shows the execution legend and wait cursor before the long work starts.
			AtualizaJanelaEFixaCursorEspera( strExecucao );

			double dPercentualVoxels = fclf.ToDouble( 0 );
			double dPercentualTolerancia = fclf.ToDouble( 1 );
			// Sorts the caller's array in place; slice order, neighbour windows and output
			// numbering all follow this sorted order.
			Array.Sort( strsNomesCompletosArquivosEntradaBMP );
			int iNumeroImagens = strsNomesCompletosArquivosEntradaBMP.Length;
			string strExtensao;
			// Folder and extension come from the first sorted input, and every output goes to that
			// folder with that extension.
			string strPasta = CStringWF.ObtemNomeCompletoPastaComBarras( strsNomesCompletosArquivosEntradaBMP[0], out strExtensao );
			string strPrefixo = fclf[2];
			// Format string for the 1-based output index, derived from the image count.
			string strFormatoIndice = CStringMistas.StrDnMax( iNumeroImagens );

			// The form title serves as a progress line throughout. Only the first sorted image is
			// checked for being binary and measured for size; the other images are not checked
			// here.
			Text = "Verificando se a imagem selecionada é binária...";
			if ( !CBitmap.EImagemBinaria( strsNomesCompletosArquivosEntradaBMP[0] ) )
				throw new Exception( "As imagens devem ser binárias!!!" );

			System.Drawing.Size tamanho = CPointCollection.ToSizeWF_BMP( strsNomesCompletosArquivosEntradaBMP[0] );
			Text = "Verificando se a imagem selecionada é binária... OK";

			var strsNomesCompletosArquivosSaida = new string[iNumeroImagens];
			for ( int i = 0; i < iNumeroImagens; i++ )
				strsNomesCompletosArquivosSaida[i] = strPasta + strPrefixo + ( i + 1 ).ToString( strFormatoIndice ) + strExtensao;

			// Background is always id 0; the object id is the non-zero value taken from the input
			// images.
			byte u_idFundo = 0;
			byte u_idObjeto = CBitmap.ObtemIdNaoNuloImagensMonocromaticasBinarias( strsNomesCompletosArquivosEntradaBMP );

			Text = "Realizando a contagem inicial de voxels...";
			// Total voxel count of the stack is slices times height times width; for example, 10
			// slices of 100 by 200 give 200000.
			int iTotalVoxels = iNumeroImagens * tamanho.Height * tamanho.Width;
			// Target count and tolerance are both percentages of that total; the target goes
			// through double before conversion to int.
			int iVoxelsDesejados = CConverteMistas.ToInt( (double) CEstatistica.ValorCorrespondenteAPercentual( dPercentualVoxels, iTotalVoxels ) );
			int iTolerancia = CEstatistica.ValorCorrespondenteAPercentual( dPercentualTolerancia, iTotalVoxels );

			// A radius of 1 gives a window made of the previous, current and next slice.
			// iPosicaoCentral tracks where the current slice sits inside that window.
			int iRaio = 1;
			int iBloco = 0;
			for ( int iImagem = 0; iImagem < iNumeroImagens; iImagem++ )
			{
				int iInicio = iImagem - iRaio;
				int iFim = iImagem + iRaio;
				int iPosicaoCentral = iRaio;
				// Clips the window at the stack ends. With 10 images, image 0 gives start 0, end
				// 1, centre 0 and a block of 2. Image 5 gives 4..6, centre 1 and a block of 3.
				// Image 9 gives 8..9, centre 1 and a block of 2.
				while ( iInicio < 0 )
				{
					iInicio++;
					iPosicaoCentral--;
				}
				while ( iFim >= iNumeroImagens )
					iFim--;

				int iTamanhoBloco = iFim - iInicio + 1;
				Text = string.Format( "Polimento de {0} Imagens Binárias: {1}º bloco com {2} imagens...", iNumeroImagens, ++iBloco, iTamanhoBloco );

				var strsNomesBloco = new string[iTamanhoBloco];
				for ( int j = 0; j < iTamanhoBloco; j++ )
				{
					// When iFim exceeds the radius, the slice before the current one is read from
					// its already written output, so filtering carries forward through the stack;
					// otherwise the input is read. For image 0 the first slot is the current slice
					// itself and iFim is 1, so the input is used. With only two images the second
					// block also reads the first input, since iFim is again 1.
					int iIndice = iInicio + j;
					if ( iIndice < strsNomesCompletosArquivosEntradaBMP.Length )
						strsNomesBloco[j] = ( j < iRaio && iFim > iRaio )
							? strsNomesCompletosArquivosSaida[iIndice]
							: strsNomesCompletosArquivosEntradaBMP[iIndice];
				}

				// Builds a volume whose depth equals the block size from the chosen slice files.
				CFantomaSGI fantomaBloco = CFantomaSGI.ToCFantomaSGI( new Size3D( tamanho.Width, tamanho.Height, iTamanhoBloco ), strsNomesBloco );
				// ApagaVoxelsSoltos is called twice, the second time with the object and
				// background ids swapped. The block volume is disposed once the first result
				// exists.
				CFantomaSGI fantomaPolido = fantomaBloco.ApagaVoxelsSoltos( u_idObjeto, u_idFundo, 0, 14 );
				fantomaBloco.Dispose();
				fantomaPolido = fantomaPolido.ApagaVoxelsSoltos( u_idFundo, u_idObjeto, 0, 14 );

				// Only the slice at iPosicaoCentral is kept and written under this image's output
				// name; the neighbours serve only as context. The written file then becomes the
				// previous slice for the next block.
				CBitmap bmp = CBitmap.ToCBitmap( iPosicaoCentral, fantomaPolido );
				bmp.Save( strsNomesCompletosArquivosSaida[iImagem] );
				CBitmap.LiberaEAnula( bmp );
				fantomaPolido.Dispose();
			}

			Text = "Realizando a contagem de voxels para o ajuste final...";
			// Recounts object voxels over all output files after filtering.
			int iVoxelsAtuais = CBitmap.ContaId_CBitmaps( u_idObjeto, strsNomesCompletosArquivosSaida );
			// A positive difference means fewer object voxels than the target. For example, target
			// 1000, current 940 and tolerance 20 give 60 > 20, so ApagaVoxels_MC_BMPs gets the
			// object id, the background id and 60. A current count of 1070 gives -70, and the call
			// gets the ids swapped with 70. Within tolerance the files stay as filtered.
			int iDiferenca = iVoxelsDesejados - iVoxelsAtuais;
			if ( Math.Abs( iDiferenca ) > iTolerancia )
			{
				Text = "Finalizando o ajuste de voxels...";
				if ( iDiferenca > 0 )
					CFantomaSGI.ApagaVoxels_MC_BMPs( u_idObjeto, u_idFundo, iDiferenca, strsNomesCompletosArquivosSaida );
				else
					CFantomaSGI.ApagaVoxels_MC_BMPs( u_idFundo, u_idObjeto, -iDiferenca, strsNomesCompletosArquivosSaida );
			}
		}

		#endregion

		#region Métodos ProcessaESalvaVol (x2)

		/// <summary>
		/// Shows the window legends from element 0 and a parameter dialog from element 1, runs fd
		/// on the dialog, and shows the resulting collection in a spreadsheet labelled by element
		/// 2. Returns without showing anything when the dialog is cancelled or the collection's
		/// physical volume is zero.
		/// </summary>
		public void ProcessaESalvaVol( AxisLabels3D[] vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor_PlhLegTabBotao, string[] strsNomesColunas,
			VolumeFromClf fd )
		{
			CriaLegsJan( vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor_PlhLegTabBotao[0] );

			var fclf = new FormaCLF( Icon, vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor_PlhLegTabBotao[1] );
			fclf.ShowDialog();
			if ( fclf.bCalcular )
			{
				var colecaoVOI = fd( fclf );

				// Legend and cursor are restored before the zero check, so they are reset even
				// when no result sheet follows.
				RestabeleceLegendaCursorPadroes( strPadrao );

				if ( CMatematica.VolumeFisico( colecaoVOI ) == 0 )
					return;

				var planilha = new Planilha( Icon, colecaoVOI, vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor_PlhLegTabBotao[2], strsNomesColunas );
				planilha.ShowDialog();
			}
		}

		/// <summary>
		/// Same flow as the overload above, but the input is a spreadsheet filled from mts2d_Plh.
		/// The planilha variable is reused for the result sheet after the first sheet closes.
		/// </summary>
		public void ProcessaESalvaVol( AxisLabels3D[] vtszs3_JanExecucaoPadraoFim_PlhLegJanTab0_PlhLegTabBotao, string[,] mts2d_Plh,
			string[] strsNomesColunas, VolumeFromSpreadsheet fd )
		{
			CriaLegsJan( vtszs3_JanExecucaoPadraoFim_PlhLegJanTab0_PlhLegTabBotao[0] );

			var planilha = new Planilha( Icon, mts2d_Plh, vtszs3_JanExecucaoPadraoFim_PlhLegJanTab0_PlhLegTabBotao[1], strsNomesColunas );
			planilha.ShowDialog();
			if ( planilha.bCalcular )
			{
				var colecaoVOI = fd( planilha );

				RestabeleceLegendaCursorPadroes( strPadrao );

				if ( CMatematica.VolumeFisico( colecaoVOI ) == 0 )
					return;

				planilha = new Planilha( Icon, colecaoVOI, vtszs3_JanExecucaoPadraoFim_PlhLegJanTab0_PlhLegTabBotao[2], strsNomesColunas );
				planilha.ShowDialog();
			}
		}

		#endregion

		/// <summary>
		/// Passes enumvalor and the confirmed dialog to fd; a null phantom ends the method without
		/// saving.
		/// </summary>
		public void ProcessaESalvaBIN( EnumTipoReamostragem enumvalor, AxisLabels3D[] vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor,
			fdToBin_EnumFclf fd )
		{
			CriaLegsJan( vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor[0] );

			FormaCLF fclf = new FormaCLF( Icon, vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor[1] );
			fclf.ShowDialog();
			if ( fclf.bCalcular )
			{
				// The BIN destination is chosen before fd runs, so the user picks it before the
				// computation starts.
				string strNomeCompletoArquivoBINSalvar = CFantomaBIN.ObtemNomeCompletoArquivoBIN_Save();

				CFantomaBIN fantomaBIN = fd( enumvalor, fclf );
				if ( fantomaBIN == null )
					return;

				// Hands this form, the legends and the chosen name to the phantom's own
				// restore-and-save routine.
				fantomaBIN.RestabeleceSalvaBIN( this, strPadrao, strNomeCompletoArquivoBINSalvar, strFim );
			}
		}

		#region Processa Abre Calcula Salva Libera Monocromatica

		/// <summary>
		/// Simplest form: legends, then fd with no input. A null bitmap skips saving; otherwise the
		/// result is saved as PNG and shown centred on screen.
		/// </summary>
		public void ProcessaESalvaBMP( AxisLabels3D szs3_JanExecucaoPadraoFim, BitmapProducer fd )
		{
			CriaLegsJan( szs3_JanExecucaoPadraoFim );

			CBitmap bmp = fd( );
			if ( bmp != null )
				bmp.RestabeleceSalvaVisualizaImagemTrueColor(
					this, FormStartPosition.CenterScreen, EnumImageFormat.png, strPadrao, strFim );
		}

		/// <summary>
		/// As above, with strDados passed straight to fd.
		/// </summary>
		public void ProcessaESalvaBMP( string strDados, AxisLabels3D szs3_JanExecucaoPadraoFim, fdToCBmp_Str fd )
		{
			CriaLegsJan( szs3_JanExecucaoPadraoFim );

			CBitmap bmp = fd( strDados );
			if ( bmp != null )
				bmp.RestabeleceSalvaVisualizaImagemTrueColor(
					this, FormStartPosition.CenterScreen, EnumImageFormat.png, strPadrao, strFim );
		}

		/// <summary>
		/// Adds a parameter dialog from element 1; enumVisual and the dialog reach fd only when the
		/// user confirms.
		/// </summary>
		public void ProcessaESalvaBMP( EnumVisualBMP enumVisual, AxisLabels3D[ ] vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor,
			fdToCBmp_EnumVisualFclf fd )
		{
			CriaLegsJan( vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor[0] );

			FormaCLF fclf = new FormaCLF( Icon, vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor[1] );
			fclf.ShowDialog();
			if ( fclf.bCalcular )
			{
				CBitmap bmp = fd( enumVisual, fclf );
				if ( bmp != null )
					bmp.RestabeleceSalvaVisualizaImagemTrueColor(
						this, FormStartPosition.CenterScreen, EnumImageFormat.png, strPadrao, strFim );
			}
		}

		#endregion

		#region Processa Abre Calcula Salva Libera MonoCromatica

		/// <summary>
		/// Same flow as the EnumVisualBMP overload, with the resampling type passed to fd instead.
		/// </summary>
		public void ProcessaESalvaBMP( EnumTipoReamostragem enumReamostragem, AxisLabels3D[] vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor,
			fdToCBmp_EnumReamostragemFclf fd )
		{
			CriaLegsJan( vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor[0] );

			FormaCLF fclf = new FormaCLF( Icon, vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor[1] );
			fclf.ShowDialog();
			if ( fclf.bCalcular )
			{
				CBitmap bmp = fd( enumReamostragem, fclf );
				if ( bmp != null )
					bmp.RestabeleceSalvaVisualizaImagemTrueColor(
						this, FormStartPosition.CenterScreen, EnumImageFormat.png, strPadrao, strFim );
			}
		}

		/// <summary>
		/// Uses no dialog: the border detection choice and the flag go directly to fd, with the
		/// enum first and the bool second.
		/// </summary>
		public void ProcessaESalvaBMP( bool boolvalor, EnumDeteccaoFronteirasImagensColoridas enumAlgoritmoDeteccaoFronteira,
			AxisLabels3D szs3_JanExecucaoPadraoFim, fdToCBmp_EnumDeteccaoBool fd )
		{
			CriaLegsJan( szs3_JanExecucaoPadraoFim );

			CBitmap bmp = fd( enumAlgoritmoDeteccaoFronteira, boolvalor );
			if ( bmp != null )
				bmp.RestabeleceSalvaVisualizaImagemTrueColor(
					this, FormStartPosition.CenterScreen, EnumImageFormat.png, strPadrao, strFim );
		}

		/// <summary>
		/// Shows two dialogs in sequence: parameters from element 1, then radio buttons built from
		/// element 2's STRColunas and strsLegsRadioButton. Cancelling either one stops the method
		/// before fd runs.
		/// </summary>
		public void ProcessaESalvaBMP( bool boolvalor, AxisLabels3D[] vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor_CrbLeg00,
			string[] strsLegsRadioButton, fdToCBmp_BoolFclfCrb fd )
		{
			CriaLegsJan( vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor_CrbLeg00[0] );

			FormaCLF fclf = new FormaCLF( Icon, vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor_CrbLeg00[1] );
			fclf.ShowDialog();
			if ( !fclf.bCalcular )
				return ;

			ColecaoRadioButton colecao = new ColecaoRadioButton( Icon, vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor_CrbLeg00[2].STRColunas,
				strsLegsRadioButton );
			colecao.ShowDialog();
			if ( !colecao.bCalcular )
				return ;

			CBitmap bmp = fd( boolvalor, fclf, colecao );
			bmp.RestabeleceSalvaVisualizaImagemTrueColor(
				this, FormStartPosition.CenterScreen, EnumImageFormat.png, strPadrao, strFim );
		}

		#endregion

		#region Processa Abre Calcula Salva Libera Informação

		public void ProcessaESalvaINFO( AxisLabels3D[ ] vtszs3_JanExecucaoPadraoFim_PlhLegJanTab0, string[,] mts2d_Plh, string[] strsNomesColunas,
			fdToInt_PlhOutByte fd )
		{
			// Sets up the formatted end legend that the string.Format call below fills in.
			CriaLegsJan_strFormatadaFim( vtszs3_JanExecucaoPadraoFim_PlhLegJanTab0[0] );

			var planilha = new Planilha( Icon, mts2d_Plh, vtszs3_JanExecucaoPadraoFim_PlhLegJanTab0[1], strsNomesColunas );
			planilha.ShowDialog();
			if ( planilha.bCalcular )
			{
				byte u_fimDeTramissao;
				// fd returns an integer plus an out byte; the byte becomes argument 0 and the
				// integer argument 1 of strFormatadaFim.
				int iInformacao = fd( planilha, out u_fimDeTramissao );
				RestabelecePadraoFechaAplicativoWF( strPadrao, string.Format( strFormatadaFim, u_fimDeTramissao.ToString( ), iInformacao ) );
			}
		} // end processaESalvaINFO

		/// <summary>
		/// Shows a parameter dialog and then a radio-button dialog, as in the bitmap overload
		/// above. fd returns a colour whose R, G and B become format arguments 0, 1 and 2 of
		/// strFormatadaFim.
		/// </summary>
		public void ProcessaESalvaINFO( AxisLabels3D[ ] vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor_CrbLeg00, string[] strsLegsRadioButton,
			fdToCRGB_FclfCrb fd )
		{
			CriaLegsJan_strFormatadaFim( vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor_CrbLeg00[0] );

			FormaCLF fclf = new FormaCLF( Icon, vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor_CrbLeg00[1] );
			fclf.ShowDialog();
			if ( !fclf.bCalcular )
				return;

			ColecaoRadioButton colecao = new ColecaoRadioButton( Icon, vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor_CrbLeg00[2].STRColunas,
				strsLegsRadioButton );
			colecao.ShowDialog();
			if ( !colecao.bCalcular )
				return;

			RgbColor rgb = fd( fclf, colecao );
			RestabelecePadraoFechaAplicativoWF(
				strPadrao, string.Format( strFormatadaFim, rgb.R, rgb.G, rgb.B ) );
		}

		#endregion

		#region Processa Abre Calcula Salva Libera MonoCromatica

		/// <summary>
		/// The spreadsheet is filled from a numeric matrix; bMonoCromatica and the confirmed sheet
		/// go to fd.
		/// </summary>
		public void ProcessaESalvaBMP( bool bMonoCromatica, AxisLabels3D[] vtszs3_JanExecucaoPadraoFim_PlhLegTabBotao, double[,] mtr2dListaEntrada,
			string[] strsNomesColunas, fdToCBmp_BoolPlh fd )
		{
			CriaLegsJan( vtszs3_JanExecucaoPadraoFim_PlhLegTabBotao[0] );

			var planilha = new Planilha( Icon, mtr2dListaEntrada, vtszs3_JanExecucaoPadraoFim_PlhLegTabBotao[1], strsNomesColunas );
			planilha.ShowDialog();
			if ( planilha.bCalcular )
			{
				CBitmap bmp = fd( bMonoCromatica, planilha );
				bmp.RestabeleceSalvaVisualizaImagemTrueColor(
					this, FormStartPosition.CenterScreen, EnumImageFormat.png, strPadrao, strFim );
			}
		} // ProcessaESalvaBMP

		#endregion End Processa Abre Calcula Salva Libera MonoCromatica

		#region Processa Abre Calcula Salva Libera Monocromatica

		/// <summary>
		/// Opens the input bitmap using element 0's STRColunas and asks for the save name using its
		/// STRLinhas; element 1 holds the window legends. A missing input or an empty save name
		/// ends the method before fd runs.
		/// </summary>
		public void ProcessaESalvaBMP( AxisLabels3D[] vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim, fdToCBmp_CBmp fd )
		{
			CriaLegsJan( vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim[1] );

			CBitmap bmpEntrada = AbreECriaBMP( vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim[0].STRColunas );
			if ( bmpEntrada == null )
				return ;

			string strNomeCompletoArquivoSalva = CBitmap.ObtemNomeCompletoArquivoBMP_Save( vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim[0].STRLinhas );
			if ( !CStringMistas.EStringNaoNulaENaoVazia( strNomeCompletoArquivoSalva ) )
				return ;

			CBitmap bmp = fd( bmpEntrada );

			// The input is released only after fd has produced its result, since fd receives it.
			// The result is then saved as monochromatic under the name chosen earlier.
			LiberaRestabelecePadrao( strPadrao, bmpEntrada );

			bmp.SalvaVisualizaImagem( this.Icon, EnumVisualBMP.Monochromatic, strNomeCompletoArquivoSalva );
		}

		#endregion

		#region Processa Abre Calcula Salva Libera Monocromatica

		/// <summary>
		/// Like the previous overload, but a parameter dialog from element 2 appears after both
		/// file choices. The fixed Point3D passed to the dialog is the same one the BitmapFromClf
		/// overload below uses.
		/// </summary>
		public void ProcessaESalvaBMP( AxisLabels3D[] vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim_FclfLegLabelValor, FclfBitmapToBitmap fd )
		{
			CriaLegsJan( vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim_FclfLegLabelValor[1] );

			CBitmap bmpEntrada = AbreECriaBMP( vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim_FclfLegLabelValor[0].STRColunas );
			if ( bmpEntrada == null )
				return;

			string strNomeCompletoArquivoSalva =
				CBitmap.ObtemNomeCompletoArquivoBMP_Save( vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim_FclfLegLabelValor[0].STRLinhas );
			if ( !CStringMistas.EStringNaoNulaENaoVazia( strNomeCompletoArquivoSalva ) )
				return;

			Point3D ptr3d = new Point3D( 300, 30, 100 );
			FormaCLF fclf = new FormaCLF( Icon, ptr3d, vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim_FclfLegLabelValor[2] );
			fclf.ShowDialog();
			if ( !fclf.bCalcular )
				return;

			CBitmap bmp = fd( fclf, bmpEntrada );

			LiberaRestabelecePadrao( strPadrao, bmpEntrada );

			bmp.SalvaVisualizaImagem( this.Icon, EnumVisualBMP.Monochromatic, strNomeCompletoArquivoSalva );
		}

		#endregion

		#region Processa Abre Calcula Salva Libera TrueColor

		public void ProcessaESalvaBMP( AxisLabels3D[] vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor, BitmapFromClf fd )
		{
			CriaLegsJan( vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor[0] );

			// With exactly two elements, a plain dialog is built from element 1 and the fixed
			// Point3D. Any other length goes through CriaFclf, which receives the whole array.
			int iLen = vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor.Length;
			Point3D ptr3d = new Point3D( 300, 30, 100 );
			FormaCLF fclf =
				( iLen == 2 ) ? new FormaCLF( Icon, ptr3d, vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor[1] )
					: CriaFclf( 21, vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor ); //21 descreve os 21 valores do array de valores!!!
			fclf.ShowDialog();
			if ( !fclf.bCalcular )
				return;

			CBitmap bmp = fd( fclf );
			bmp.RestabeleceSalvaVisualizaImagemTrueColor(
				this, FormStartPosition.CenterScreen, EnumImageFormat.png, strPadrao, strFim );
		} // end processaESalvaBMP( AxisLabels3D... )

		#endregion

		#region Processa Abre Calcula Salva Libera TrueColor

		public void ProcessaESalvaBMP( AxisLabels3D[] vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim_FclfLegLabelValor, fdToCBmp_FclfStr fd )
		{
			// Element 1 holds the window legends. The input file is picked using element 0's
			// STRColunas, and the parameter dialog comes from element 2 only after a file is
			// chosen.
			CriaLegsJan( vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim_FclfLegLabelValor[1] );

			string strNomeCompletoArquivoAbrir = CBitmap.ObtemNomeCompletoArquivoBMP_Open(
				vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim_FclfLegLabelValor[0].STRColunas );
			// A null open name ends the method; fd receives the open name.
			if ( strNomeCompletoArquivoAbrir != null )
			{
				FormaCLF fclf = new FormaCLF( Icon, vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim_FclfLegLabelValor[2] );
				fclf.ShowDialog();
				if ( fclf.bCalcular )
				{
					var bmp = fd( fclf, strNomeCompletoArquivoAbrir );
					bmp.RestabeleceSalvaVisualizaImagemTrueColor(
						this, FormStartPosition.CenterScreen, EnumImageFormat.png, strPadrao, strFim );
				}
				else
					return ;
			} // end if
		} // end processaESalvaBMP( AxisLabels3D... )

		#endregion

		#region Processa Abre Calcula Salva Libera TrueColor

		/// <summary>
		/// The caller supplies the Point3D for the CriaFclf dialog instead of the fixed one;
		/// otherwise the flow matches the BitmapFromClf overload.
		/// </summary>
		public void ProcessaESalvaBMP( Point3D ptr3dLarguras_FclfTextBoxLabel, AxisLabels3D[] vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores,
			BitmapFromClf fd )
		{
			CriaLegsJan( vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores[0] );

			FormaCLF fclf = CriaFclf( 21, ptr3dLarguras_FclfTextBoxLabel,
				vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores ); //21 descreve os 21 valores do array de valores!!!
			fclf.ShowDialog();
			if ( !fclf.bCalcular )
				return;

			CBitmap bmp = fd( fclf );
			bmp.RestabeleceSalvaVisualizaImagemTrueColor(
				this, FormStartPosition.CenterScreen, EnumImageFormat.png, strPadrao, strFim );
		} // end processaESalvaBMP( Point3D... )

		#endregion

		#region Processa Abre Calcula Salva Libera TrueColor

		public void ProcessaESalvaBMP( DimensionNames4D szs4_PlhLegJanExecucaoPadraoFim, string[,] mts2d_Plh, string[] strsNomesColunas,
			fdToCBmp_Plh fd )
		{
			// CriaLegsJan receives indices 1, 2 and 3 of the four legend sets, while STRX labels
			// the spreadsheet.
			CriaLegsJan( szs4_PlhLegJanExecucaoPadraoFim, 1, 2, 3 );

			var planilha = new Planilha( Icon, mts2d_Plh, szs4_PlhLegJanExecucaoPadraoFim.STRX, strsNomesColunas );
			planilha.ShowDialog();
			if ( planilha.bCalcular )
			{
				CBitmap bmp = fd( planilha );
				bmp.RestabeleceSalvaVisualizaImagemTrueColor(
					this, FormStartPosition.CenterScreen, EnumImageFormat.png, strPadrao, strFim );
			}
		}

		#endregion

		#region Processa Abre Calcula Salva Libera TrueColor

		public void ProcessaESalvaBMP( AxisLabels3D[] vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor_PlhLegJanTab0, string[] strsNomesColunas,
			fdToCBmp_Plh fd )
		{
			CriaLegsJan( vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor_PlhLegJanTab0[0] );

			var fclf = new FormaCLF( Icon, vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor_PlhLegJanTab0[1] );
			fclf.ShowDialog();
			if ( fclf.bCalcular )
			{
				// The spreadsheet is prefilled from the first dialog's integer values through
				// CConverteWF.ToArrayList with 2 and an empty string, so its contents depend on
				// what the user entered there.
				var planilha = new Planilha( Icon, CConverteWF.ToArrayList( fclf.ToInt(), 2, string.Empty ),
					vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor_PlhLegJanTab0[2], strsNomesColunas );
				planilha.ShowDialog();
				if ( planilha.bCalcular )
				{
					CBitmap bmp = fd( planilha );
					bmp.RestabeleceSalvaVisualizaImagemTrueColor(
						this, FormStartPosition.CenterScreen, EnumImageFormat.png, strPadrao, strFim );
				}
				else
					return;
			} // end if
		} // end processaESalvaBMP( AxisLabels3D... )

		#endregion

		#region Processa Abre Calcula Salva Libera TrueColor

		public void ProcessaESalvaBMP( AxisLabels3D[] vtszs3_JanExecucaoPadraoFim_PlhLegJanTab0, System.Collections.ArrayList listaEntrada,
			string[] strsNomesColunas, fdToCBmp_Plh fd )
		{
			CriaLegsJan( vtszs3_JanExecucaoPadraoFim_PlhLegJanTab0[0] );

			// The spreadsheet is built from the caller's ArrayList and labelled with element 1's
			// STRLinhas only.
			var planilha = new Planilha( Icon, listaEntrada, vtszs3_JanExecucaoPadraoFim_PlhLegJanTab0[1].STRLinhas, strsNomesColunas );
			planilha.ShowDialog();
			if ( planilha.bCalcular )
			{
				CBitmap bmp = fd( planilha );
				bmp.RestabeleceSalvaVisualizaImagemTrueColor(
					this, FormStartPosition.CenterScreen, EnumImageFormat.png, strPadrao, strFim );
			}
		}

		#endregion

		#region Processa Abre Calcula Salva Libera TrueColor

		public void ProcessaESalvaBMP( AxisLabels3D[] vtszs3_JanExecucaoPadraoFim_FclfLegPlhLeg0_FclfLabels_FclfValores, string[,] mts2d_Plh,
			string[] strsNomesColunas, fdToCBmp_FclfPlh fd )
		{
			// Shows a CriaFclf dialog first, then a spreadsheet from mts2d_Plh labelled by element
			// 1's STRLinhas; both must be confirmed before fd sees them.
			CriaLegsJan( vtszs3_JanExecucaoPadraoFim_FclfLegPlhLeg0_FclfLabels_FclfValores[0] );

			FormaCLF fclf = CriaFclf( 21, vtszs3_JanExecucaoPadraoFim_FclfLegPlhLeg0_FclfLabels_FclfValores );
			fclf.ShowDialog();
			if ( !fclf.bCalcular )
				return;

			var planilha = new Planilha( Icon, mts2d_Plh, vtszs3_JanExecucaoPadraoFim_FclfLegPlhLeg0_FclfLabels_FclfValores[1].STRLinhas,
				strsNomesColunas );
			planilha.ShowDialog();
			if ( !planilha.bCalcular )
				return;

			var bmp = fd( fclf, planilha );
			bmp.RestabeleceSalvaVisualizaImagemTrueColor(
				this, FormStartPosition.CenterScreen, EnumImageFormat.png, strPadrao, strFim );
		} // end processaESalvaBMP( AxisLabels3D...)

		#endregion

		#region Processa Calcula Salva Libera

		/// <summary>
		/// Spreadsheet-only variant in which a null bitmap from fd skips saving.
		/// </summary>
		public void ProcessaESalvaBMP( bool boolvalor, AxisLabels3D[] vtszs3_JanExecucaoPadraoFim_PlhLegJanTab, string[,] mts2d_Plh,
			string[] strsNomesColunas, fdToCBmp_BoolPlh fd )
		{
			CriaLegsJan( vtszs3_JanExecucaoPadraoFim_PlhLegJanTab[0] );

			var planilha = new Planilha( Icon, mts2d_Plh, vtszs3_JanExecucaoPadraoFim_PlhLegJanTab[1], strsNomesColunas );
			planilha.ShowDialog();
			if ( !planilha.bCalcular )
				return;

			CBitmap bmp = fd( boolvalor, planilha );
			if ( bmp == null )
				return;
			bmp.RestabeleceSalvaVisualizaImagemTrueColor(
				this, FormStartPosition.CenterScreen, EnumImageFormat.png, strPadrao, strFim );
		}

		#endregion

		#region Processa Calcula Salva Libera

		/// <summary>
		/// Adds per-column width percentages to the spreadsheet; otherwise the same as the overload
		/// above.
		/// </summary>
		public void ProcessaSGIESalvaBMP( AxisLabels3D[] vtszs3_JanExecucaoPadraoFim_PlhLegJanTab, string[,] mts2d_Plh, string[] strsNomesColunas,
			int[] vtiLarguraColunaPorCento, fdToCBmp_Plh fd )
		{
			CriaLegsJan( vtszs3_JanExecucaoPadraoFim_PlhLegJanTab[0] );

			var p = new Planilha( Icon, mts2d_Plh, vtszs3_JanExecucaoPadraoFim_PlhLegJanTab[1], strsNomesColunas, vtiLarguraColunaPorCento );
			p.ShowDialog();
			if ( !p.bCalcular )
				return;

			CBitmap bmp = fd( p );
			if ( bmp == null )
				return;
			bmp.RestabeleceSalvaVisualizaImagemTrueColor(
				this, FormStartPosition.CenterScreen, EnumImageFormat.png, strPadrao, strFim );
		}

		#endregion

		#region Processa Salva SGI

		/// <summary>
		/// Every SGI overload asks for the save name first and continues only when it is non-empty.
		/// Each sets the wait cursor just before fd, after all dialogs have closed, and does not
		/// save a null phantom. This one passes this form and the chosen measure to fd.
		/// </summary>
		public void ProcessaESalvaSGI( EnumMedidasTendencia enumMTSelecionada, AxisLabels3D szs3_JanExecucaoPadraoFim, fdToSgi_CFormEnumMT fd )
		{
			CriaLegsJan( szs3_JanExecucaoPadraoFim );

			var strNomeCompletoArquivoSalvar = CFantomaSGI.ObtemNomeCompletoArquivoSGI_Save();
			if ( CStringMistas.EStringNaoNulaENaoVazia( strNomeCompletoArquivoSalvar ) )
			{
				AtualizaJanelaEFixaCursorEspera( strExecucao );

				var fantomaSGI = fd( this, enumMTSelecionada );
				if ( fantomaSGI != null )
					fantomaSGI.RestabeleceSalvaSGI( this, strPadrao, strNomeCompletoArquivoSalvar, strFim );
			}
		}

		/// <summary>
		/// Requires at least five elements: CriaFclf takes the array for the first dialog and
		/// element 4 feeds the second. Both dialogs must be confirmed before fd runs.
		/// </summary>
		public void ProcessaESalvaSGI( EnumMedidasTendenciaCentral enumMTCSelecionada, AxisLabels3D[] vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores_Fclf2LegLabelValor,
			                          fdToSgi_Enum2Fclf fd )
		{
			CriaLegsJan( vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores_Fclf2LegLabelValor[0] );

			var strNomeCompletoArquivoSalvar = CFantomaSGI.ObtemNomeCompletoArquivoSGI_Save();
			if ( CStringMistas.EStringNaoNulaENaoVazia( strNomeCompletoArquivoSalvar ) )
			{
				FormaCLF fclf = CriaFclf( 21, vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores_Fclf2LegLabelValor );
				fclf.ShowDialog();
				if ( fclf.bCalcular )
				{
					FormaCLF fclf2 = new FormaCLF( Icon, vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores_Fclf2LegLabelValor[4] );
					fclf2.ShowDialog();
					if ( fclf2.bCalcular )
					{
						AtualizaJanelaEFixaCursorEspera( strExecucao );

						var fantomaSGI = fd( enumMTCSelecionada, fclf, fclf2 );
						if ( fantomaSGI != null )
							fantomaSGI.RestabeleceSalvaSGI( this, strPadrao, strNomeCompletoArquivoSalvar, strFim );
					}
					else
						return;
				}
				else
					return ;
			}
		}

		/// <summary>
		/// Adds a third dialog, built from a separate AxisLabels3D, after the two above; fd gets
		/// the measure and all three dialogs.
		/// </summary>
		public void ProcessaESalvaSGI( EnumMedidasTendenciaCentral enumMTCSelecionada, AxisLabels3D[] vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores_Fclf2LegLabelValor,
			                          AxisLabels3D szs3_Fclf3LegLabelValor, fdToSgi_Enum3Fclf fd )
		{
			CriaLegsJan( vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores_Fclf2LegLabelValor[0] );

			var strNomeCompletoArquivoSalvar = CFantomaSGI.ObtemNomeCompletoArquivoSGI_Save();
			if ( CStringMistas.EStringNaoNulaENaoVazia( strNomeCompletoArquivoSalvar ) )
			{
				FormaCLF fclf = CriaFclf( 21, vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores_Fclf2LegLabelValor );
				fclf.ShowDialog();
				if ( fclf.bCalcular )
				{
					FormaCLF fclf2 = new FormaCLF( Icon, vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores_Fclf2LegLabelValor[4] );
					fclf2.ShowDialog();
					if ( fclf2.bCalcular )
					{
						var fclf3 = new FormaCLF( Icon, szs3_Fclf3LegLabelValor );
						fclf3.ShowDialog();
						if ( fclf3.bCalcular )
						{
							AtualizaJanelaEFixaCursorEspera( strExecucao );

							var fantomaSGI = fd( enumMTCSelecionada, fclf, fclf2, fclf3 );
							if ( fantomaSGI != null )
								fantomaSGI.RestabeleceSalvaSGI( this, strPadrao, strNomeCompletoArquivoSalvar, strFim );
						}
						else
							return;
					}
					else
						return;
				}
				else
					return;
			}
		}

		/// <summary>
		/// Same two-dialog flow as above, without a measure choice.
		/// </summary>
		public void ProcessaESalvaSGI( AxisLabels3D[] vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores_Fclf2LegLabelValor,
			                          PhantomSgiFromTwoClfs fd )
		{
			CriaLegsJan( vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores_Fclf2LegLabelValor[0] );

			var strNomeCompletoArquivoSalvar = CFantomaSGI.ObtemNomeCompletoArquivoSGI_Save();
			if ( CStringMistas.EStringNaoNulaENaoVazia( strNomeCompletoArquivoSalvar ) )
			{
				FormaCLF fclf = CriaFclf( 21, vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores_Fclf2LegLabelValor );
				fclf.ShowDialog();
				if ( fclf.bCalcular )
				{
					FormaCLF fclf2 = new FormaCLF( Icon, vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores_Fclf2LegLabelValor[4] );
					fclf2.ShowDialog();
					if ( fclf2.bCalcular )
					{
						AtualizaJanelaEFixaCursorEspera( strExecucao );

						var fantomaSGI = fd( fclf, fclf2 );
						if ( fantomaSGI != null )
							fantomaSGI.RestabeleceSalvaSGI( this, strPadrao, strNomeCompletoArquivoSalvar, strFim );
					}
				}
			}
		}

		/// <summary>
		/// A single CriaFclf dialog sized by the caller's Point3D; fd receives this form and the
		/// dialog.
		/// </summary>
		public void ProcessaESalvaSGI(
			Point3D ptr3dJanTextBoxLabel, AxisLabels3D[] vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores, fdToSgi_CFormFclf fd )
		{
			CriaLegsJan( vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores[0] );

			var strNomeCompletoArquivoSalvar = CFantomaSGI.ObtemNomeCompletoArquivoSGI_Save();
			if ( CStringMistas.EStringNaoNulaENaoVazia( strNomeCompletoArquivoSalvar ) )
			{
				var fclf = CriaFclf( 21, ptr3dJanTextBoxLabel, vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores );
				fclf.ShowDialog();
				if ( fclf.bCalcular )
				{
					AtualizaJanelaEFixaCursorEspera( strExecucao );

					var fantomaSGI = fd( this, fclf );
					if ( fantomaSGI != null )
						fantomaSGI.RestabeleceSalvaSGI( this, strPadrao, strNomeCompletoArquivoSalvar, strFim );
				}
			}
		}

		#endregion
	} //end class
} // namespace QualaLor
