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
    /// The E/INAK readers of BABY's WinForms form DadosEntrada_E_060_103 on the shipped
    /// ArquivoDados_DE_WT. The form keeps PointCollection fields, so it loads only where WPF does
    /// (WpfFact). It is not shown: its private methods run on an instance made without the
    /// constructor.
    /// </summary>
    public class BabyDadosEntradaTests
    {
        static object Chama(object forma, string metodo, params object[] args)
            => forma.GetType().GetMethod(metodo, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(forma, args);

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
