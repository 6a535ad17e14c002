/*
 * Declares the delegate signatures that let forms, file dialogs and the program's domain objects
 * be passed to interchangeable methods. Only the two fdToVol delegates return a value, a
 * paralelepipedo; every other one returns void. Most take a Form first and one to three
 * OpenFileDialog objects. Many also end with a further delegate, so whoever invokes the outer
 * delegate hands the target both the UI objects and a routine it may call. No state is held here;
 * each type only fixes a parameter list that a bound method must match exactly.
 */
using System;
using System.Windows.Forms;
using System.Windows;
using System.Collections;
using System.Drawing;
using System.Windows.Media.Media3D;


namespace QualaLor
{
    /// <summary>
    /// Takes a SaveFileDialog rather than an open dialog. str1 and str2 share a type, so swapping
    /// them at a call site compiles without warning.
    /// </summary>
    public delegate void fdToVoid_Form2StrSave_FDVOIDFDCSGI(Form forma, String str1, String str2, SaveFileDialog dlgSave, fdToVoid_Csgi fde, fdToCsgi_Str fdi);
    /// <summary>
    /// The only signature here with no Form parameter. It pairs one OpenFileDialog with two
    /// delegates of different types, fde and fdi, received in that order.
    /// </summary>
    public delegate void fdToVoid_Open_FDARRAY1DBMP(OpenFileDialog dlgOpen, fdToArray1DBmp_Bmp fde, fdToVoid_2StrArray1DBmp fdi);
     /// <summary>
     /// dlgOpen1 and dlgOpen2 are told apart only by position, so the bound method and its callers
     /// must agree on which dialog is which.
     /// </summary>
     public delegate void fdToVoid_FormFclfSave2Open(Form forma, FormaCLF fclf, SaveFileDialog dlgSave, OpenFileDialog dlgOpen1, OpenFileDialog dlgOpen2);
    public delegate void fdToVoid_FormPlhOpen(Form forma, Planilha plh,OpenFileDialog dlgOpen);
    public delegate void fdToVoid_FormFclfPlh(Form forma, FormaCLF fclf, Planilha plh);
    public delegate void fdToVoid_FormFclfOpen_FDSGI(Form forma, FormaCLF fclf, OpenFileDialog dlgOpen, fdToSgi_FclfSgi fd);
    public delegate void fdToVoid_FormFclfPlhOpen_FDSGI(Form forma, FormaCLF fclf, Planilha plh, OpenFileDialog dlgOpen, fdToSgi_FclfPlhSgi fd);
    public delegate void fdToVoid_FormPlhOpen_FDSGI(Form forma, Planilha plh, OpenFileDialog dlgOpen, fdToSgi_PlhSgi fd);
    public delegate void fdToVoid_FormOpen(Form forma,  OpenFileDialog dlgOpen);
    public delegate void fdToVoid_FormFclfOpen(Form forma, FormaCLF fclf, OpenFileDialog dlgOpen);
    /// <summary>
    /// Reordering or adding a parameter here, such as the double valor, changes the signature, and
    /// every method bound to this delegate must change with it.
    /// </summary>
    public delegate void fdToVoid_FormFclfROpen_FDSGI(Form forma, FormaCLF fclf, double valor, OpenFileDialog dlgOpen, fdToSgi_FclfRSgi fd);
    public delegate void fdToVoid_FormEnum2FclfOpen_FDSGI(Form forma, EnumMedidasTendenciaCentral enumvalor, FormaCLF fclf1, FormaCLF fclf2, OpenFileDialog dlgOpen, fdToSgi_Enum2FclfSgi fd);
    /// <summary>
    /// This and the next five signatures share the same first four parameters and differ only in
    /// the trailing delegate type. The capitalized suffix mostly echoes that type, for example
    /// FDBIN with an fdToBin delegate and FDSGI with an fdToSgi one.
    /// </summary>
    public delegate void fdToVoid_FormEnumFclfOpen_FDBIN(Form forma, EnumTipoReamostragem enumvalor, FormaCLF fclf, OpenFileDialog dlgOpen, fdToBin_EnumFclfBin fd);
    public delegate void fdToVoid_FormEnumFclfOpen_FDSGI(Form forma, EnumTipoReamostragem enumvalor, FormaCLF fclf, OpenFileDialog dlgOpen, fdToSgi_EnumFclfSgi fd);
    public delegate void fdToVoid_FormEnumFclfOpen_FDBMP(Form forma, EnumTipoReamostragem enumvalor, FormaCLF fclf, OpenFileDialog dlgOpen, fdToBmp_EnumFclfBmp fd);
    /// <summary>
    /// The trailing fdToVoid_FormEnumFclfStr, declared below, takes the same Form, enum and
    /// FormaCLF plus a string, so a target can forward its first three arguments unchanged.
    /// </summary>
    public delegate void fdToVoid_FormEnumFclfOpen_FDVOID(Form forma, EnumTipoReamostragem enumvalor, FormaCLF fclf, OpenFileDialog dlgOpen, fdToVoid_FormEnumFclfStr fd);
    /// <summary>
    /// The trailing fdToVoid_FormEnumFclfSgi takes a CFantoma where the previous signature's
    /// callback takes a string.
    /// </summary>
    public delegate void fdToVoid_FormEnumFclfOpen_FD0(Form forma, EnumTipoReamostragem enumvalor, FormaCLF fclf, OpenFileDialog dlgOpen, fdToVoid_FormEnumFclfSgi fd);
    public delegate void fdToVoid_FormEnumFclfOpen_FDSGISTR(Form forma, EnumTipoReamostragem enumvalor, FormaCLF fclf, OpenFileDialog dlgOpen, fdToSgi_FormEnumFclfArray1DStr fd);
    /// <summary>
    /// Identical to the next signature except for the EnumImageFormat parameter; both use the
    /// fdToBmp_BoolPlhBmp callback type.
    /// </summary>
    public delegate void fdVoid_Form2StrBoolEnumPlhOpen_FDBMP(Form forma, String str1, String str2, Boolean boolvalor, EnumImageFormat enumFormatoImagem, Planilha plh, OpenFileDialog dlgOpen, fdToBmp_BoolPlhBmp fd);
    public delegate void fdVoid_Form2StrBoolPlhOpen_FDBMP(Form forma, String str1, String str2, Boolean boolvalor, Planilha plh, OpenFileDialog dlgOpen, fdToBmp_BoolPlhBmp fd);
    public delegate void fdVoid_Form2StrBool3Open_FDBMP(Form forma, String str1, String str2, Boolean boolvalor, OpenFileDialog dlgOpen1, OpenFileDialog dlgOpen2, OpenFileDialog dlgOpen3, fdToBmp_Bool3Bmp fd);
    public delegate void fdVoid_Form2Str3Open_FDBMP(Form forma, String str1, String str2, OpenFileDialog dlgOpen1, OpenFileDialog dlgOpen2, OpenFileDialog dlgOpen3, fdToBmp_3Bmp fd);
    public delegate void fdToVoid_FormStr2Open_2FDBMP(Form forma, String str, OpenFileDialog dlgOpen1, OpenFileDialog dlgOpen2, fdToBmp_2Bmp fd1, fdToBmp_Bmp fd2);
    public delegate void fdToVoid_FormArray1DROpen(Form forma, double[] vtr, OpenFileDialog dlgOpen);
    public delegate void fdToVoid_FormROpen(Form forma, double valor, OpenFileDialog dlgOpen);
    public delegate void fdToVoid_FormFclfOpen_FDBMP(Form forma, FormaCLF fclf, OpenFileDialog dlgOpen, fdToBmp_FclfBmp fd);
    public delegate void fdToVoid_FormOpen_FDBMP(Form forma, OpenFileDialog dlgOpen, fdToBmp_Bmp fd);
    public delegate void fdToVoid_FormOpen_FDARRAY1DBMP(Form forma, OpenFileDialog dlgOpen, fdToArray1DBmp_Bmp fd);
    public delegate void fdToVoid_FormOpen_FDARRAY1DSTRBMP(Form forma, OpenFileDialog dlgOpen, fdToBmp_Array1DStr fd);
    public delegate void fdToVoid_FormROpen_FDSGI(Form forma, double valor, OpenFileDialog dlgOpen, fdToSgi_FormRSgi fd);
    public delegate void fdToVoid_FormFclf2Open_FDBMP(Form forma, FormaCLF fclf, OpenFileDialog dlgOpen1, OpenFileDialog dlgOpen2, fdToBmp_Fclf2Bmp fd);
    public delegate void fdToVoid_FormFclfSgi_FDSGI(Form forma, FormaCLF fclf, CFantoma fan, fdToSgi_RSgi fd);
    public delegate void fdToVoid_FormEnumFclfSgi(Form forma, EnumTipoReamostragem enumvalor, FormaCLF fclf, CFantoma fan);
    public delegate void fdToVoid_FormEnumFclfStrSgi(Form forma, EnumTipoReamostragem enumvalor, FormaCLF fclf, String str, CFantoma fan);
    public delegate void fdToVoid_FormEnumFclfStr(Form forma, EnumTipoReamostragem enumvalor, FormaCLF fclf, String str);
    public delegate void fdToVoid_FormPlhSgiStr(Form forma, Planilha plh, CFantoma fan, String str);
    /// <summary>
    /// Together with the next signature, the only ones returning a value. If several methods are
    /// combined into one multicast instance, invoking it returns the paralelepipedo from the last
    /// method in the invocation list.
    /// </summary>
    public delegate paralelepipedo fdToVol_PlhSgi(Planilha plh, CFantoma fan);
    public delegate paralelepipedo fdToVol_FclfSgi(FormaCLF fclf, CFantoma fan);
    public delegate void fdToVoid_FormArray1DSgi(Form forma, CFantoma[] vtfan);
    /// <summary>
    /// Point is written in full because System.Windows and System.Drawing, both imported, each
    /// declare a Point type, and an unqualified Point would not compile. The next signature does
    /// the same.
    /// </summary>
    public delegate void fdToVoid_FormEnumPtOpen_FDSGI(Form forma, EnumTipoReamostragem enumvalor, System.Windows.Point pt2d, OpenFileDialog dlgOpen, fdToSgi_FormEnumPtSgi fd);
    public delegate void fdToVoid_FormCrbOpen_FDSGI(Form forma, ColecaoRadioButton crb, OpenFileDialog dlgOpen, fdToSgi_FormCrbSgi fd);                
    public delegate void fdToVoid_FormPtOpen_FDBMP(Form forma, System.Windows.Point ptr2d, OpenFileDialog dlgOpen, fdToBmp_PtBmp fd);                
    public delegate void fdToVoid_FormPt3Open(Form forma, Point3D ptr3d, OpenFileDialog dlgOpen);
    public delegate void fdToVoid_FormEnumSzs3Open_FDSGI(Form forma, EnumTipoReamostragem enumvalor, CSzs3D sz3d, OpenFileDialog dlgOpen, fdToSgi_FormEnumSzs3Sgi fd);
    public delegate void fdToVoid_FormSzs3Open_FDBMP(Form forma, CSzs3D szs3, OpenFileDialog dlgOpen, fdToBmp_StrBmp fd);
    public delegate void fdToVoid_FormSzs3Open(Form forma, CSzs3D szs3, OpenFileDialog dlgOpen);
    public delegate void fdToVoid_FormArray1DSzs3Open(Form forma, CSzs3D[] vtszs2, OpenFileDialog dlgOpen);
    public delegate void fdVoid_FormStrVetorOpen_FDSGI(Form forma, String str, VetorDados vetor, OpenFileDialog dlgOpen, fdToSgi_VDSgi fd);
    public delegate void fdToVoid_FormFclfCrbOpen_FDSGI(Form forma, FormaCLF fclf, ColecaoRadioButton crb, OpenFileDialog dlgOpen, fdToSgi_FclfCrbSgi fd);
    /// <summary>
    /// Rectangle resolves to System.Drawing.Rectangle, the only Rectangle type among the imported
    /// namespaces.
    /// </summary>
    public delegate void fdVoid_FormStrRetOpen_FDVOID(Form forma, String str, Rectangle ret, OpenFileDialog dlgOpen, fdToVoid_RetArray1DStr fd);
    /// <summary>
    /// ArrayList is untyped, so this signature does not constrain what the list holds; the bound
    /// method and its callers must agree on the element type.
    /// </summary>
    public delegate void fdToVoid_FormStrArrayListOpen_FDSGI(Form forma, String str, ArrayList lista, OpenFileDialog dlgOpen, fdToSgi_ArrayListSgi fd);
    public delegate void fdToVoid_FormBoolOpen(Form forma, Boolean boolvalor, OpenFileDialog dlgOpen);
    public delegate void fdToVoid_FormBoolFclfOpen_FDSGI(Form forma, Boolean boolvalor, FormaCLF fclf, OpenFileDialog dlgOpen, fdToSgi_BoolFclfSgi fd);
    public delegate void fdToVoid_FormBoolStrArrayListOpen_FDSGI(Form forma, Boolean boolvalor, String str, ArrayList lista, OpenFileDialog dlgOpen, fdToSgi_BoolArrayListSgi fd);
    public delegate void fdToVoid_FormBoolROpen(Form forma, Boolean boolvalor, double valor, OpenFileDialog dlgOpen);
    /// <summary>
    /// Same parameters as fdToVoid_FormEnumFclfOpen_FDVOID but without the trailing delegate.
    /// </summary>
    public delegate void fdToVoid_FormEnumReamostragemFclfOpen(Form forma, EnumTipoReamostragem enumvalor, FormaCLF fclf, OpenFileDialog dlgOpen);
    public delegate void fdToVoid_FormEnumVisualFclfOpen(Form forma, EnumVisualBMP enumvalor, FormaCLF fclf, OpenFileDialog dlgOpen);
    public delegate void fdToVoid_FormEnumOpen(Form forma, EnumVisualBMP enumVisual, OpenFileDialog dlgOpen);
}
