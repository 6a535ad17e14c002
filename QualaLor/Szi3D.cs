using System;
using System.Windows.Media.Media3D;

namespace QualaLor
{
    /// <summary>
    /// Tamanho inteiro de um volume: colunas (X), linhas (Y) e fatias (Z), nesta ordem nos
    /// construtores. Também serve para guardar uma posição (coluna, linha, fatia) de voxel.
    /// Size3D é o mesmo tipo (alias em GlobalUsings.cs).
    /// </summary>
    public struct Szi3D
    {
        private int colunas;
        private int linhas;
        private int fatias;

        #region Construtores
        /// <summary>
        /// Valores negativos são rejeitados com ArgumentException.
        /// </summary>
        public Szi3D(int colunasEntrada, int linhasEntrada, int fatiasEntrada)
        {
            if (colunasEntrada < 0 || linhasEntrada < 0 || fatiasEntrada < 0)
                throw new ArgumentException(string.Format("Dimensões negativas não são permitidas: ({0}, {1}, {2})!",
                    colunasEntrada, linhasEntrada, fatiasEntrada));
            colunas = colunasEntrada;
            linhas = linhasEntrada;
            fatias = fatiasEntrada;
        }

        /// <summary>
        /// Cada valor é truncado em direção a zero, como em CConverteWPF.ToSzi3D.
        /// </summary>
        public Szi3D(double colunasEntrada, double linhasEntrada, double fatiasEntrada)
            : this((int)colunasEntrada, (int)linhasEntrada, (int)fatiasEntrada) { }

        /// <summary>
        /// Cubo de aresta nAresta.
        /// </summary>
        public Szi3D(int nAresta) : this(nAresta, nAresta, nAresta) { }

        public Szi3D(Tuple<int, int, int> tuplaColunasLinhasFatias)
            : this(tuplaColunasLinhasFatias.Item1, tuplaColunasLinhasFatias.Item2, tuplaColunasLinhasFatias.Item3) { }

        /// <summary>
        /// X, Y e Z do ponto são colunas, linhas e fatias (truncados).
        /// </summary>
        public Szi3D(Point3D ptr3dDimensoes) : this(ptr3dDimensoes.X, ptr3dDimensoes.Y, ptr3dDimensoes.Z) { }

        /// <summary>
        /// Tamanho da caixa entre dois cantos inclusos: máximo - localização + 1 em cada eixo.
        /// Por exemplo, de (3, 0, 2) a (7, 4, 2) dá 5 x 5 x 1.
        /// </summary>
        public Szi3D(Point3D ptr3dLocalizacao, Point3D ptr3dMax)
            : this((int)(ptr3dMax.X - ptr3dLocalizacao.X + 1), (int)(ptr3dMax.Y - ptr3dLocalizacao.Y + 1),
                   (int)(ptr3dMax.Z - ptr3dLocalizacao.Z + 1)) { }

        /// <summary>
        /// Tamanho real (WPF) truncado para inteiros.
        /// </summary>
        public Szi3D(System.Windows.Media.Media3D.Size3D szr3dDimensoes)
            : this(szr3dDimensoes.X, szr3dDimensoes.Y, szr3dDimensoes.Z) { }

        /// <summary>
        /// Colunas, linhas e fatias lidas nas colunas (indexadas de 0) da linha de tabela.
        /// </summary>
        public Szi3D(CLinhaWF linha, int colunaColunas0, int colunaLinhas0, int colunaFatias0)
            : this(linha.ToDouble(colunaColunas0), linha.ToDouble(colunaLinhas0), linha.ToDouble(colunaFatias0)) { }
        #endregion

        #region Propriedades
        public int Colunas { get { return colunas; } set { colunas = value; } }
        public int Linhas { get { return linhas; } set { linhas = value; } }
        public int Fatias { get { return fatias; } set { fatias = value; } }
        /// <summary>
        /// Colunas * Linhas.
        /// </summary>
        public int NElementosPorFatia { get { return colunas * linhas; } }
        /// <summary>
        /// Colunas * Linhas * Fatias.
        /// </summary>
        public int NElementos { get { return colunas * linhas * fatias; } }
        #endregion

        #region Conversões
        public static Szi3D ToSzi3D(string strColunas, string strLinhas, string strFatias)
        {
            return new Szi3D(CConverteMistas.ToDouble(strColunas), CConverteMistas.ToDouble(strLinhas),
                             CConverteMistas.ToDouble(strFatias));
        }

        /// <summary>
        /// Os três campos da forma (colunas, linhas, fatias).
        /// </summary>
        public static Szi3D ToSzi3D(FormaCLF fclf)
        {
            return new Szi3D(fclf.ToInt(0), fclf.ToInt(1), fclf.ToInt(2));
        }

        /// <summary>
        /// Separa strEntrada em cSeparador e lê colunas, linhas e fatias nos campos indicados
        /// (indexados de 0). Por exemplo, ("Tamanho:10:20:30", ':', 1, 2, 3) dá 10 x 20 x 30.
        /// </summary>
        public static Szi3D ToSzi3D(char cSeparador, string strEntrada, int campoColunas0, int campoLinhas0, int campoFatias0)
        {
            string[] strsCampos = CStringMistas.Split(cSeparador, strEntrada);
            return ToSzi3D(strsCampos[campoColunas0], strsCampos[campoLinhas0], strsCampos[campoFatias0]);
        }

        /// <summary>
        /// "colunas;linhas;fatias" com o separador dado.
        /// </summary>
        public static string ToString(Szi3D szi3d, char cSeparador)
        {
            return string.Join(cSeparador.ToString(), szi3d.Colunas, szi3d.Linhas, szi3d.Fatias);
        }
        #endregion

        #region Operadores
        /// <summary>
        /// Soma componente a componente.
        /// </summary>
        public static Szi3D operator +(Szi3D e, Szi3D d)
        {
            return new Szi3D(e.colunas + d.colunas, e.linhas + d.linhas, e.fatias + d.fatias);
        }

        public static bool operator ==(Szi3D e, Szi3D d)
        {
            return e.colunas == d.colunas && e.linhas == d.linhas && e.fatias == d.fatias;
        }

        public static bool operator !=(Szi3D e, Szi3D d)
        {
            return !(e == d);
        }
        #endregion
    }
}
