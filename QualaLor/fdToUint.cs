using System;

namespace QualaLor
{
    // Inteiros sem sinal (Uint)
    //Delegate que retorna um unint e aceita variável de três variáveis unint
    public delegate uint fdToUint_3Uint(uint x, uint y, uint z);
}
