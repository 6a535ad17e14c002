// One thing under two names: each alias joins a name BABY uses to the QualaLor type that holds it.
global using fdToR_R = QualaLor.DoubleFromDouble;
global using fdToR_2R = QualaLor.DoubleFromTwoDoubles;
