using System;

namespace QualaLor
{
    // Delegate que retorna um vetor e aceita variável vetor
    public unsafe delegate VectorR fdToVectorXu(VectorR x);
}
