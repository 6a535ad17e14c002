// One thing under two names: each alias joins a name DIP uses to the QualaLor type that holds it.
global using CRGB = QualaLor.RgbColor;
global using CFantomaBIN = QualaLor.CFantomaBin;
global using fdToSgi = QualaLor.GetPhantomSgi;
global using fdToSgi_Fclf = QualaLor.PhantomSgiFromClf;
global using fdToSgi_Fclf2Sgi = QualaLor.PhantomSgiFromClfAndTwoSgi;
global using fdToSgi_BoolFclfSgi = QualaLor.PhantomSgiFromBoolClfAndSgi;
global using fdToSgi_PlhSgi = QualaLor.PhantomSgiFromSpreadsheetAndSgi;
global using fdToSgi_Plh = QualaLor.PhantomSgiFromSpreadsheet;
global using fdToSgi_CrbSgi = QualaLor.PhantomSgiFromRadiosAndSgi;
global using fdToSgi_FclfCrb = QualaLor.PhantomSgiFromClfAndRadios;
global using fdToSgi_FclfPlh = QualaLor.PhantomSgiFromClfAndSpreadsheet;
global using fdToSgi_FclfFD_1D = QualaLor.PhantomSgiFromClfAndVolumeFunction;
