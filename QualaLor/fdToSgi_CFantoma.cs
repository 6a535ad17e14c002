namespace QualaLor
{
    // Delegates da camada CIO, que lê, processa e salva pilhas SGI como CFantoma. Os delegates de
    // mesmo papel sobre CFantomaSGI (usados por CForm) são os PhantomSgiFrom* de fdToSgi.cs.

    // Delegate que retorna um sgi e aceita variável FormaCLF
    public delegate CFantoma fdToSgi_Fclf(FormaCLF fclf);

    // Delegate que retorna um sgi e aceita variáveis FormaCLF e sgi
    public delegate CFantoma fdToSgi_FclfSgi(FormaCLF fclf, CFantoma fan);

    // Delegate que retorna um sgi e aceita variáveis FormaCLF e dois sgi
    public delegate CFantoma fdToSgi_Fclf2Sgi(FormaCLF fclf, CFantoma fan1, CFantoma fan2);

    // Delegate que retorna um sgi e aceita variáveis FormaCLF, ColecaoRadioButton e sgi
    public delegate CFantoma fdToSgi_FclfCrbSgi(FormaCLF fclf, ColecaoRadioButton crb, CFantoma fan);

    // Delegate que retorna um sgi e aceita variáveis FormaCLF, double e sgi
    public delegate CFantoma fdToSgi_FclfRSgi(FormaCLF fclf, double valor, CFantoma fan);

    // Delegate que retorna um sgi e aceita variáveis FormaCLF, sgi e delegate que retorna double
    public delegate CFantoma fdToSgi_FclfSgi_FDR(FormaCLF fclf, CFantoma fan, fdToR_Array3DR fd);

    // Delegate que retorna um sgi e aceita variáveis bool, FormaCLF e sgi
    public delegate CFantoma fdToSgi_BoolFclfSgi(bool boolvalor, FormaCLF fclf, CFantoma fan);

    // Delegate que retorna um sgi e aceita variáveis ColecaoRadioButton e dois sgi
    public delegate CFantoma fdToSgi_Crb2Sgi(ColecaoRadioButton crb, CFantoma fan1, CFantoma fan2);

    // Delegate que retorna um sgi e aceita dois sgi
    public delegate CFantoma fdToSgi_2Sgi(CFantoma fan1, CFantoma fan2);

    // Delegate que retorna um sgi e aceita um sgi
    public delegate CFantoma fdToSgi_Sgi(CFantoma fan);

    // Delegate que retorna um sgi e aceita variáveis double e sgi
    public delegate CFantoma fdToSgi_RSgi(double valor, CFantoma fan);

    // Delegate que retorna um sgi e aceita variáveis Planilha e sgi
    public delegate CFantoma fdToSgi_PlhSgi(Planilha plh, CFantoma fan);

    // Delegate que retorna um sgi e aceita variáveis Planilha e dois sgi
    public delegate CFantoma fdToSgi_Plh2Sgi(Planilha plh, CFantoma fan1, CFantoma fan2);

    // Delegate que retorna o id de um voxel e aceita os dados do contorno, o paralelepípedo e o sgi
    // (o fdToByte_Array1DRVolSgi de QualaLor.cs é o de mesmo papel sobre VolumeOfInterest e CFantomaSGI)
    public delegate byte fdToByte_Array1DRParSgi(double[] vtr, paralelepipedo volume, CFantoma fan);
}
