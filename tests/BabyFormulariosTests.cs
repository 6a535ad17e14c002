using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading;
using ArquivosDeDados;
using BABY;
using QualaLor;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The computations of BABY's WinForms forms: MMCDPR_WF_PI (no WPF fields, so it loads under
    /// Mono), the π estimates and its tables; DadosEntrada_E_060_103, the E/INAK readers on the
    /// shipped ArquivoDados_DE_WT (it keeps PointCollection fields, so it loads only where WPF
    /// does: WpfFact). The forms are not shown: their private methods run on an instance made
    /// without the constructor.
    /// </summary>
    public class BabyFormulariosTests
    {
        static object Chama(object forma, string metodo, params object[] args)
            => forma.GetType().GetMethod(metodo, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(forma, args);

        [Fact]
        public void PI_EstimativasConvergem()
        {
            double areas = CEstatistica.EstimativaPI_RazaoAreas(200000);
            Assert.InRange(areas, Math.PI - 0.05, Math.PI + 0.05);
            // L = 3 and D = 5 are the form's default needle length and line spacing.
            double buffon = CEstatistica.EstimativaPI_AgulhaBuffon(200000, 3, 5);
            Assert.InRange(buffon, Math.PI - 0.1, Math.PI + 0.1);
            Assert.Equal(1.0, CEstatistica.ErroRelativo(Math.PI * 1.01, Math.PI), 9);
        }

        [Fact]
        public void PI_Tabela5ComMediaEDesvio()
        {
            object forma = FormatterServices.GetUninitializedObject(typeof(MMCDPR_WF_PI));
            SortedList<int, double[]> dados = new SortedList<int, double[]>
            {
                { 10, new[] { 3.2, Math.PI, 3.2 / Math.PI, CEstatistica.ErroRelativo(3.2, Math.PI) } },
                { 100, new[] { 3.12, Math.PI, 3.12 / Math.PI, CEstatistica.ErroRelativo(3.12, Math.PI) } },
            };
            ArrayList tabela = (ArrayList)Chama(forma, "CriaTabela5", dados, "F10");
            Assert.Equal(4, tabela.Count);
            CLinha5 primeira = (CLinha5)tabela[0];
            Assert.Equal("10", primeira.Str1);
            Assert.Equal(3.2.ToString("F10"), primeira.Str2);
            CLinha5 media = (CLinha5)tabela[2];
            Assert.Equal("Média", media.Str1);
            Assert.Equal(((3.2 + 3.12) / 2).ToString("F10"), media.Str2);
            Assert.Equal("Desvio-Padrão da Média", ((CLinha5)tabela[3]).Str1);
        }

        [Fact]
        public void PI_Tabela8DasDuasEstimativas()
        {
            object forma = FormatterServices.GetUninitializedObject(typeof(MMCDPR_WF_PI));
            SortedList<int, double[]> dados = new SortedList<int, double[]>
            {
                { 10, new[] { 3.2, 3.0, Math.PI, 3.2 / Math.PI, 3.0 / Math.PI, 1.86, 4.51 } },
                { 100, new[] { 3.1, 3.16, Math.PI, 3.1 / Math.PI, 3.16 / Math.PI, 1.32, 0.59 } },
            };
            ArrayList tabela = (ArrayList)Chama(forma, "CriaTabela8", dados, "F4");
            Assert.Equal(4, tabela.Count);
            CLinha8 media = (CLinha8)tabela[2];
            Assert.Equal(3.15.ToString("F4"), media.Str2);
            Assert.Equal(3.08.ToString("F4"), media.Str3);
            Assert.Equal(Math.PI.ToString("F4"), media.Str4);
        }

        [WpfFact]
        public void E060_103_EINAKPorTensaoNaFiltragem()
        {
            object forma = FormatterServices.GetUninitializedObject(typeof(DadosEntrada_E_060_103));
            List<string> dados = ArquivosDeDados.CDados.listStrArquivoDados_DE_WT;
            forma.GetType().GetField("listStrArquivoDeDados", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(forma, dados);

            // Crânio AP (exam 05, projection 1) of FASH (1) and MASH (3), filtration 2.5 mm Al.
            List<string> selecionados = (List<string>)Chama(forma, "ObtemDadosSelecionados", "2.5", "SPECTRUM NO.", "RISK OF CANCER MORTALITY:",
                                                            new CSzs2D("Chave: 1051", "Chave: 3051"));
            Assert.DoesNotContain(selecionados, l => l.Contains("3.0 mm AL"));
            SortedList<double, double> f060 = (SortedList<double, double>)Chama(forma, "ObtemVE", "Chave: 1051", "_060", "SPECTRUM NO.", "EFFECTIVE",
                                                                                  "RISK OF CANCER MORTALITY:", selecionados);
            Assert.Equal(new[] { 60.0, 80.0, 100.0 }, f060.Keys.ToArray());
            // "EFFECTIVE DOSE E/INAK (ICRP 060): 2.4300E-02 mSv/mGy CV: 0.50 %" at 60 kV.
            Assert.Equal(2.43e-2, f060[60.0], 9);

            List<string> filtros = (List<string>)Chama(forma, "ObtemNumerosFiltragem", "Chave: ", "1", "SPECTRUM NO.", "05");
            Assert.Equal(new[] { "2.5", "3.0" }, filtros);
        }
    }
}
