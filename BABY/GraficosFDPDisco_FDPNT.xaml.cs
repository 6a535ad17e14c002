/*
 * Plots a radial density over a disc next to a fitted curve set by two parameters, delta and gama,
 * and can search those parameters at random for the lowest mean relative error.
 * CalculaConstantesNormalizacao reads the radii and height from text boxes and stores in fields
 * the constant A that makes the density integrate to one between the two radii. CriaGraficos and
 * ParametrosNT both call it first and stop when A is NaN. GeraColecaoPontos2D samples the density,
 * GeraColecaoPontos3D pairs each sample with the rescaled fitted value, and the error is taken
 * over those triples. CriaGraficos draws both curves for the spinner values, while ParametrosNT
 * keeps the best random pair, writes it back to the spinners and rewrites a text log after each
 * improvement.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using System.Collections.Generic;
using System.IO;
using System.Windows.Input;
using QualaLor;

namespace BABY
{
    public partial class GraficosFDPDisco_FDPNT : System.Windows.Window
    {
        /// <summary>
        /// Stays false until the end of the constructor, so the size and value handlers skip
        /// drawing until the fields and default texts are set.
        /// </summary>
        bool bDesenhar;
        /// <summary>
        /// Total sample count shared by all decades; ParametrosNT overwrites it with the dialog
        /// value, so later redraws use that count.
        /// </summary>
        int NPontos;
        /// <summary>
        /// rci, rmax and h are filled from the text boxes by CalculaConstantesNormalizacao and
        /// bound the sampled radius range.
        /// </summary>
        double rci;
        double rmax;
        double h;
        /// <summary>
        /// Cmin and Cmax are the antiderivative of 2·r·(1 − r/√(r²+h²)) at rci and rmax; A is NaN
        /// after invalid input.
        /// </summary>
        double Cmin;
        double Cmax;
        double A;
        /// <summary>
        /// Captured at construction and put back after a search has replaced the title with
        /// progress text.
        /// </summary>
        string strLegenda;

        /// <summary>
        /// A relative path, so the log is written in the process's current directory.
        /// </summary>
        string strNomeCompletoArquivoTXT;
        /// <summary>
        /// Two header lines plus one line per improvement; the list is never cleared, so lines from
        /// earlier searches in this window are rewritten too.
        /// </summary>
        List<string> listaStringInfoNT;
        FileStream fs;
        StreamWriter sw;

        public GraficosFDPDisco_FDPNT()
        {
            InitializeComponent();

            // Kept hidden until the first CriaGraficos call makes it visible.
            chartFDPs.Visibility = Visibility.Hidden;
            strLegenda = this.Title;

            strNomeCompletoArquivoTXT = "ArquivoParametrosNT.txt";
            listaStringInfoNT = new List<string>();
            listaStringInfoNT.Add("DADOS SOBRE A FDP NORMAL TRANSLADADA");
            listaStringInfoNT.Add("Delta\t\t" + "Gama\t\t" + "ErroRelativo");

            decimalUpDownDelta.Text = "0,59353";
            decimalUpDownGama.Text = "0,94522";
            textBoxRaioCilindro.Focus();

            NPontos = 600;

            bDesenhar = true;
        }

        private void borderFDPs_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (bDesenhar)
            {
                // The chart follows the size of borderGraficos, then the curves are rebuilt for
                // it.
                chartFDPs.Width = borderGraficos.ActualWidth;
                chartFDPs.Height = borderGraficos.ActualHeight;

                CriaGraficos(NPontos);
            }
        }

        private void buttonCalcular_Click(object sender, RoutedEventArgs e)
        {
            Button btMenu = sender as Button;
            // Tag 0 redraws with the spinner values; tag 1 asks for search settings and runs the
            // random search.
            int iTag = Convert.ToInt32(btMenu.Tag);
            if(iTag==0)
                CriaGraficos(NPontos);
            else if (iTag == 1)
            {
                // Dialog defaults: 10000 trials, stop once the best error is at or below 5, and
                // 6000 plot points.
                SizeColunaLinhaFatiaWPF scwpf = new SizeColunaLinhaFatiaWPF(this.Icon, "Nº de Simulações, Desvio do Erro Relativo e Nº de Pontos nos Gráficos",
                new double[] { 10000, 5, 6000 }, new string[] { "Nº de Simulações:", "Desvio do ER (%):", "Nº Pontos:" });
                scwpf.Width = 600;
                scwpf.ShowDialog();
                // A cancelled dialog leaves every value unchanged.
                if (scwpf.bCalcular == false) return;

                // The seed is taken from a new GUID, so each run gets its own sequence.
                int semente = Guid.NewGuid().GetHashCode();

                this.Cursor = Cursors.Arrow;
                // Delta and gama are drawn within the spinners' Minimum and Maximum, not near
                // their current values; the three settings come from the static ptr3dXYZ.
                Point3D ptr3dParametros = ParametrosNT(SizeColunaLinhaFatiaWPF.ptr3dXYZ, semente, (double)decimalUpDownDelta.Minimum.Value, (double)decimalUpDownDelta.Maximum.Value, (double)decimalUpDownGama.Minimum.Value, (double)decimalUpDownGama.Maximum.Value);
                this.Cursor = Cursors.Arrow;
                Title = strLegenda;
            }
        }

        private void decimalUpDownGamaDelta_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            if (bDesenhar)
                CriaGraficos(NPontos);
        }

        private void menuItemContextMenu_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            MenuItem menuItem= sender as MenuItem;
            // Tag 0 saves the chart area as PNG, tag 1 closes the window.
            int iItemIndex = Convert.ToInt32(menuItem.Tag);

            if (iItemIndex == 0)
            {
                System.Windows.Forms.SaveFileDialog sfd = CIO.CriaSaveFileDialogBMP(EnumImageFormat.PNG, "Salvar Imagem PNG Como...");
                if (sfd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    CIO.SalvaImagemDeControlePNG(borderGraficos, sfd.FileName);
                    // Re-applies the border size to the chart after the image is saved.
                    chartFDPs.Width = borderGraficos.ActualWidth;
                    chartFDPs.Height = borderGraficos.ActualHeight;
                }
                else
                    return;
            }
            else if (iItemIndex == 1)
                this.Close();
        }

        /// <summary>
        /// Sets A so that A·r·(1 − r/√(r²+h²)) integrates to 1 for r from rci to rmax: C(r) = r² −
        /// r·√(r²+h²) + h²·ln(r + √(r²+h²)) is the antiderivative of twice that integrand, so the
        /// integral is (Cmax − Cmin)/2 and A is its inverse. Empty fields throw with a message
        /// naming the field.
        /// </summary>
        void CalculaConstantesNormalizacao()
        {
            // Gives the catch a box to focus when the failure is not an empty field; each throw
            // points it at the empty box.
            TextBox tbErro = new TextBox();
            try
            {
                //Se o usuário deixar os campos das variáveis referentes ao raio do cilindro,
                //raio máximo, altura do fantoma vazios, abre uma MessagBox.
                //Calcula as constantes referentes ao raio mínimo e máximo.
                if (string.IsNullOrEmpty(textBoxRaioCilindro.Text))
                {
                    tbErro = textBoxRaioCilindro;
                    throw new Exception("Digite um valor em cm para o raio do cilindro contendo o fantoma!");
                }
                else if (string.IsNullOrEmpty(textBoxRaioMaximo.Text))
                {
                    tbErro = textBoxRaioMaximo;
                    throw new Exception("Digite um valor em cm para o raio máximo do disco!");
                }
                else if (string.IsNullOrEmpty(textBoxAlturaFantoma.Text))
                {
                    tbErro = textBoxAlturaFantoma;
                    throw new Exception("Digite um valor em cm para altlura do fantoma!");
                }

                rci = Convert.ToDouble(textBoxRaioCilindro.Text);
                double raio1 = rci * rci;
                rmax = Convert.ToDouble(textBoxRaioMaximo.Text);
                double raio2 = rmax * rmax;
                h = Convert.ToDouble(textBoxAlturaFantoma.Text);
                double alt2 = h * h;

                // Example with rci = 2 and h = 1: raiz = √5 ≈ 2.236, so Cmin = 4 − 4.472 +
                // ln(4.236) ≈ 0.972.
                double raiz = Math.Sqrt(raio1 + alt2);
                Cmin = raio1 - rci * raiz + alt2 * Math.Log(rci + raiz);
                textBoxCmin.Text = Cmin.ToString(CString.strF2);

                raiz = Math.Sqrt(raio2 + alt2);
                Cmax = raio2 - rmax * raiz + alt2 * Math.Log(rmax + raiz);
                textBoxCmax.Text = Cmax.ToString(CString.strF2);

                // The 2 cancels the factor 2 built into the antiderivative.
                A = 2 / (Cmax - Cmin);
                textBoxA.Text = A.ToString("E5");
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message);
                tbErro.Focus();
                // Marks the constants as unusable so the callers do not go on with them.
                A = double.NaN;
            }
        }

        // c=b.r.(1-r/raiz(r²+h²,para r entre a e b
        void CriaGraficos(int NPontos)
        {
            //Cria os objetos gráficos
            if (chartFDPs.Visibility == System.Windows.Visibility.Hidden)
                chartFDPs.Visibility = System.Windows.Visibility.Visible;

            // Redraw order: constants, density samples, matched fitted values with their mean
            // relative error, axis limits, then the two series; invalid inputs stop it after the
            // chart is made visible.
            CalculaConstantesNormalizacao();
            if (double.IsNaN(A))
                return;

            //Gera a coleção de points 2D com (raio[cm]; FDPnormTransladada) relativos à fdpProblema
            PointCollection ptcolecaoPtr2dXYProblema = GeraColecaoPontos2D(rci, rmax, A, h, NPontos);

            //Gera a coleção de pontos da FDPnormTransladada em função da FDP problema
            double delta = Convert.ToDouble(decimalUpDownDelta.Text);
            double gama = Convert.ToDouble(decimalUpDownGama.Text);
            Point3DCollection colecaoPtr3dXYZ = GeraColecaoPontos3D(ptcolecaoPtr2dXYProblema, gama, delta);
            // Computed over the triples, which leave out samples where either curve is not
            // positive.
            textBoxErroRelativo.Text=FDPNT_FV.ErroRelativoMedio(colecaoPtr3dXYZ).ToString("F3");

            //Setando os maximos e mínimos do gráfico...
            Point ptr2f_Temp = CGraficos.LimiteSuperiorIntervalo(CEstatistica.Maximo(colecaoPtr3dXYZ, 1), 500, new Point(3, 8));
            // LimiteSuperiorIntervalo returns the axis maximum in X and the tick interval in Y.
            linearAxisX.Maximum = ptr2f_Temp.X;
            linearAxisX.Interval = ptr2f_Temp.Y;

            double Maximo = CEstatistica.Maximo(colecaoPtr3dXYZ, 2);
            double Maximo3d = CEstatistica.Maximo(colecaoPtr3dXYZ, 3);
            double max4g = Maximo >= Maximo3d ? Maximo : Maximo3d;
            // Example: a larger peak of 0.0042 gives 2.377 + 1 = 3.377, truncated to 3; multy is
            // 1000, the scaled peak 4.2 rounds up to 5, and the title reads "1E-3 x FDPs".
            int expy = (int)(-Math.Log10(max4g) + 1);
            linearAxisY.Title = string.Format("1E-{0} x FDPs", expy);
            double multy = Math.Pow(10, expy);
            max4g = Math.Ceiling(multy * max4g);
            ptr2f_Temp = CGraficos.LimiteSuperiorIntervalo(max4g, max4g / 10.0, new Point(3, 10));
            linearAxisY.Maximum = Math.Round(ptr2f_Temp.X, 3);
            linearAxisY.Interval = Math.Round(ptr2f_Temp.Y, 3);

            KeyValuePair<double, double>[] chrartPtsFDPProblema = new KeyValuePair<double, double>[colecaoPtr3dXYZ.Count];
            KeyValuePair<double, double>[] chrartPtsFDPNT = new KeyValuePair<double, double>[colecaoPtr3dXYZ.Count];
            for (int i = 0; i < chrartPtsFDPNT.Length; i++)
            {
                // Both series share the radius as key and are multiplied by multy to match the Y
                // axis scale.
                chrartPtsFDPProblema[i] = new KeyValuePair<double, double>(colecaoPtr3dXYZ[i].X, multy * colecaoPtr3dXYZ[i].Y);
                chrartPtsFDPNT[i] = new KeyValuePair<double, double>(colecaoPtr3dXYZ[i].X, multy * colecaoPtr3dXYZ[i].Z);
            }

            dvcFDPNT.ItemsSource = chrartPtsFDPNT;
            dvcFDPProblema.ItemsSource = chrartPtsFDPProblema;
        }

        /// <summary>
        /// Random search: each trial draws delta and gama uniformly from the given ranges, builds
        /// the fitted curve over the same density samples and keeps the pair with the lowest mean
        /// relative error. Ends after NSimulacoes trials or once the best error is at or below
        /// DesvioPadrao; returns (delta, gama, error), or (0, 0, double.MaxValue) for invalid input
        /// or zero trials.
        /// </summary>
        Point3D ParametrosNT(Point3D ptr3dNSimulacoesDesvioNPontos, int semente, double deltaSpinMin, double deltaSpinMax,
            double gamaSpinMin, double gamaSpinMax)
        {
            int NSimulacoes = (int)ptr3dNSimulacoesDesvioNPontos.X;
            double DesvioPadrao = ptr3dNSimulacoesDesvioNPontos.Y;
            // Overwrites the field, so this count also sets later redraws.
            NPontos = (int)ptr3dNSimulacoesDesvioNPontos.Z;

            CalculaConstantesNormalizacao();
            if (double.IsNaN(A))
                return new Point3D(0, 0, double.MaxValue);

            //Gera a coleção de points 2D com como(raio[cm]; FDPnormTransladada) relativos à fdpProblema
            PointCollection colpt2Dxy = GeraColecaoPontos2D(rci, rmax, A, h, NPontos);

            Point3DCollection colpt3dxyz = new Point3DCollection();

            double delta, gama, erro;
            // Starting at MaxValue makes any finite first error an improvement.
            double minGama = 0, minDelta = 0, minErro = double.MaxValue;
            Random rand = new Random(semente);
            // With DesvioPadrao 5, a trial giving 4.8 ends the loop right after it is recorded.
            for (int i = 0; i < NSimulacoes && minErro > DesvioPadrao; i++)
            {
                //[0,1[ em que ~U(0,1)
                delta = (deltaSpinMax - deltaSpinMin) * rand.NextDouble() + deltaSpinMin;
                // NextDouble lies in [0, 1), so with a range 0.5 to 1.5 a draw of 0.25 gives 0.75
                // and the upper bound is never reached.
                gama = (gamaSpinMax - gamaSpinMin) * rand.NextDouble() + gamaSpinMin;

                colpt3dxyz = GeraColecaoPontos3D(colpt2Dxy, gama, delta);
                erro = FDPNT_FV.ErroRelativoMedio(colpt3dxyz);
                if (erro < minErro)
                {
                    minErro = erro;
                    minGama = gama;
                    minDelta = delta;
                    string strDelta = minDelta.ToString("F5");
                    string strGama = minGama.ToString("F5");
                    string strErro = minErro.ToString("F3");
                    string strInfoNT = string.Format("{0}\t\t{1}\t\t{2}", strDelta, strGama, strErro);
                    listaStringInfoNT.Add(strInfoNT);
                    // Shows the 1-based number of the trial that improved.
                    Title = string.Format("Ciclo atual: {0} de {1}...", i + 1, NSimulacoes);
                    decimalUpDownDelta.Text = strDelta;
                    decimalUpDownGama.Text = strGama;
                    textBoxErroRelativo.Text = strErro;
                    // Forces a layout pass before the loop goes on holding the same thread.
                    this.UpdateLayout();

                    // FileMode.Create truncates, so the file always holds the headers plus every
                    // improvement so far.
                    fs = new FileStream(strNomeCompletoArquivoTXT, FileMode.Create, FileAccess.Write);
                    sw = new StreamWriter(fs);
                    for (int iS = 0; iS < listaStringInfoNT.Count; iS++)
                        sw.WriteLine(listaStringInfoNT[iS]);
                    sw.Flush();
                    sw.Close();
                    fs.Close();
                }
            }

            return new Point3D(minDelta, minGama, minErro);
        }

        /// <summary>
        /// Samples fdpProblema decade by decade: NPontos is split equally among the powers of ten
        /// spanning the range and points are evenly spaced inside each decade, so lower decades get
        /// more points per cm.
        /// </summary>
        PointCollection GeraColecaoPontos2D(double raioMinimo, double raioMaximo, double Amplitude, double AlturaFantoma, int NPontos)
        {
            //Gera o gráfico da FDP problema...
            PointCollection ptr2dXY = new PointCollection();
            double Ponto, fdpP;
            // Example rci = 2, rmax = 15: (int)0.301 = 0 and (int)2.176 = 2, so 2 decades of 300
            // points; [1, 10] in steps of 9/299 keeps points from 2 up, [10, 100] in steps of
            // about 0.301 keeps points up to 15.
            int itpm = (int)Math.Log10(raioMinimo);  //valor truncado!
            int itpM = (int)(Math.Log10(raioMaximo) + 1);  //valor truncado!
            int expNDecadas = itpM - itpm;  //nº de décadas de expoentes a calcular
            int numeroPontos = NPontos / expNDecadas;
            int iD = 0;
            double pontoAnterior = 0;
            double exponenteMenor = Math.Pow(10, itpm);
            double exponenteMaior = Math.Pow(10, itpm + 1);
            while (iD < expNDecadas)
            {
                for (int i = 0; i < numeroPontos; i++)
                {
                    // i = 0 gives the decade start and the last i its end, so 10 ends one decade
                    // and starts the next.
                    Ponto = (exponenteMaior - exponenteMenor) * i / (numeroPontos - 1) + exponenteMenor;
                    // The pontoAnterior check drops that shared boundary the second time.
                    if (Ponto >= raioMinimo && Ponto <= raioMaximo && Ponto != pontoAnterior)
                    {
                        fdpP = fdpProblema(Ponto, Amplitude, AlturaFantoma);
                        ptr2dXY.Add(new Point(Ponto, fdpP));
                        pontoAnterior = Ponto;
                    }
                }
                exponenteMenor = exponenteMaior;
                exponenteMaior *= 10;
                iD++;
            }

            return ptr2dXY;
        }

        /// <summary>
        /// Maps each radius to [0, 1], evaluates CGNA.fdpnt there with gama and delta, rescales
        /// those values by the ratio of two Maximo results, and returns (radius, density, fitted)
        /// triples where both values are positive.
        /// </summary>
        Point3DCollection GeraColecaoPontos3D(PointCollection colecaoPtr2dXY1, double gama, double delta)
        {
            //Constroi as colecoes de points Point3D para exibir e Point para calcular o MSE
            int i;
            PointCollection ptcolecaoXY = new PointCollection();
            double x, z4g;
            double minVecx = CEstatistica.ParametroPosicao(colecaoPtr2dXY1, true, CEstatistica.Minimo);
            double maxVecx = CEstatistica.ParametroPosicao(colecaoPtr2dXY1, true, CEstatistica.Maximo);

            for (i = 0; i < colecaoPtr2dXY1.Count; i++)
            {
                // Clamps the ends: r = 2 in a range 2 to 15 maps to 0 and becomes 0.001.
                x = (colecaoPtr2dXY1[i].X - minVecx) / (maxVecx - minVecx); //Normalizando o canal!
                if (x < 0.001) x = 0.001;
                else if (x > 0.999) x = 0.999;
                z4g = CGNA.fdpnt(x, gama, delta);
                ptcolecaoXY.Add(new Point(x, z4g));
            }
            // Both scale values come from Maximo; each fitted value is multiplied by maxVecz /
            // minVecz4g.
            double minVecz4g = CEstatistica.ParametroPosicao(ptcolecaoXY, false, CEstatistica.Maximo);
            double maxVecz = CEstatistica.ParametroPosicao(colecaoPtr2dXY1, false, CEstatistica.Maximo);
            Point3DCollection pt3dcolecaoXYZ = new Point3DCollection();

            for (i = 0; i < colecaoPtr2dXY1.Count; i++)
            {
                // Dropped samples make the result shorter than the input, so indices no longer
                // match the 2D collection.
                if (colecaoPtr2dXY1[i].Y > 0 && ptcolecaoXY[i].Y > 0)
                {
                    // Clamped points shift: x = 0.001 maps back to 2 + 13·0.001 = 2.013, so the
                    // first radius is not exactly rci.
                    x = (maxVecx - minVecx) * ptcolecaoXY[i].X + minVecx;
                    pt3dcolecaoXYZ.Add(new Point3D(x, colecaoPtr2dXY1[i].Y, (ptcolecaoXY[i].Y * maxVecz / minVecz4g)));
                }
            }

            return pt3dcolecaoXYZ;
        }

        double fdpProblema(double r, double Amplitude, double AlturaFantoma)
        {
            // Example r = 2, h = 1: 1 − 2/2.236 ≈ 0.106, times 2 gives 0.211, times A; for r much
            // larger than h the value nears A·h²/(2r).
            return Amplitude * r * (1 - r / Math.Sqrt(r * r + AlturaFantoma * AlturaFantoma));
        }
    }
}
