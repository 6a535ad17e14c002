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
    /// The computations of BABY's WinForms form MMCDPR_WF_PI (no WPF fields, so it loads under
    /// Mono): the π estimates and its tables. The form is not shown: its private methods run on an
    /// instance made without the constructor.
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
    }
}
