// One thing under two names: each alias joins a name MonteCarlo uses to the QualaLor type that holds it.
global using CFantomaBIN = QualaLor.CFantomaBin;
