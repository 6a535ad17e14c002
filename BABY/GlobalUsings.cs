// One thing under two names: each alias joins a name BABY uses to the QualaLor type that holds it.
global using fdToR_R = QualaLor.DoubleFromDouble;
global using fdToR_2R = QualaLor.DoubleFromTwoDoubles;
// ArquivosDeDados.CDados (static lists and ToListString of the data tables) is the one BABY reads;
// QualaLor.CDados, a per-instance copy of the same lists, would otherwise make the name ambiguous.
global using CDados = ArquivosDeDados.CDados;
