/*
 * Declares the delegate types that let operations on Bitmap, CFantoma, CFantomaRGB, CRGB and
 * related objects be passed around as values; it holds no state. Most void delegates here take a
 * Windows Forms Form, two strings and one or two OpenFileDialog instances. They add options such
 * as a FormaCLF, Planilha, ColecaoRadioButton, bool or enum, and end with one or more inner
 * delegates. The inner delegates mostly return a Bitmap, CFantoma, CFantomaRGB, CRGB or int, so
 * one outer signature can drive any target method whose shape matches. In several outer delegates
 * that take two inner delegates, the first inner type itself takes a parameter of the second's
 * type, so a target can hand the second straight to the first.
 */
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;
using System.Windows.Media.Media3D;
using System.Drawing;
using Point = System.Windows.Point;
using Rectangle = System.Drawing.Rectangle;

namespace QualaLor
{
    /// <summary>
    /// Unlike most outer delegates here, this one takes no OpenFileDialog. A target gets the Form,
    /// both strings, the FormaCLF and an fdToSgi_Fclf, in that order.
    /// </summary>
    public delegate void fdToVoid_Form2StrFclf_FDSGIFCLF(System.Windows.Forms.Form forma, string str1, string str2, FormaCLF fclf, fdToSgi_Fclf fd);
    public delegate void fdToVoid_Form2StrFclfOpen_FDSGISGI(System.Windows.Forms.Form forma, string str1, string str2, FormaCLF fclf, System.Windows.Forms.OpenFileDialog dlgOpen, fdToSgi_FclfSgi fd);
    public delegate void fdToVoid_Form2StrFclf_FDBMPFCLF(System.Windows.Forms.Form forma, string str1, string str2, FormaCLF fclf, fdToBmp_Fclf fd);
    /// <summary>
    /// The inner fdToSgi_FormFclf takes only a Form and a FormaCLF and returns a CFantoma, so it
    /// needs no CFantoma input.
    /// </summary>
    public delegate void fdToVoid_Form2StrFclfOpen_FDFCLFSGI(System.Windows.Forms.Form forma, string str1, string str2, FormaCLF fclf, System.Windows.Forms.OpenFileDialog dlgOpen, fdToSgi_FormFclf fd);
    public delegate void fdToVoid_Form2StrFclfOpen_FDBMPFORM(System.Windows.Forms.Form forma, string str1, string str2, FormaCLF fclf, System.Windows.Forms.OpenFileDialog dlgOpen, fdToBmp_FormFclfBmp fd);
    public delegate void fdToVoid_Form2StrFclfOpen_FDSGIOPEN(System.Windows.Forms.Form forma, string str1, string str2, FormaCLF fclf, System.Windows.Forms.OpenFileDialog dlgOpen, fdToSgi_FormFclfOpen fd);
    /// <summary>
    /// fde and fdi are separate parameters with unrelated types, and the signature does not link
    /// them, so a caller must supply both.
    /// </summary>
    public delegate void fdToVoid_Form2StrFclfOpen_FD0SGI(System.Windows.Forms.Form forma, string str1, string str2, FormaCLF fclf, System.Windows.Forms.OpenFileDialog dlgOpen, fdToVoid_FormFclfSgi_FDSGI fde, fdToSgi_FclfSgi fdi);
    /// <summary>
    /// fde's type, fdToSgi_FormFclfSgi_FDSGI, ends with an fdToSgi_RSgi parameter. That is exactly
    /// fdi's type, so a target can forward fdi into fde unchanged.
    /// </summary>
    public delegate void fdToVoid_Form2StrFclfOpen_2FDSGI(System.Windows.Forms.Form forma, string str1, string str2, FormaCLF fclf, System.Windows.Forms.OpenFileDialog dlgOpen, fdToSgi_FormFclfSgi_FDSGI fde, fdToSgi_RSgi fdi);
    public delegate void fdToVoid_Form2StrFclfOpen_FDBMPBMP(System.Windows.Forms.Form forma, string str1, string str2, FormaCLF fclf, System.Windows.Forms.OpenFileDialog dlgOpen, fdToBmp_FclfBmp fd);
    public delegate void fdToVoid_Form2StrFclfOpen_2FDBMPR(System.Windows.Forms.Form forma, string str1, string str2, FormaCLF fclf, System.Windows.Forms.OpenFileDialog dlgOpen, fdToBmp_FormFclfBmp_FDBMPR fde, fdToBmp_RBmp fdi);
    public delegate void fdToVoid_Form2StrFclfOpen_FDBMP(System.Windows.Forms.Form forma, string str1, string str2, FormaCLF fclf, System.Windows.Forms.OpenFileDialog dlgOpen, fdToBmp_FclfSgi fd);
    public delegate void fdToVoid_Form2StrFclfOpen_FDVOIDFORM(System.Windows.Forms.Form forma, string str1, string str2, FormaCLF fclf, System.Windows.Forms.OpenFileDialog dlgOpen, fdToVoid_FormFclfOpen fd);
    /// <summary>
    /// fde's type, fdToVoid_FclfOpen_FDARRAY1DBMP, takes a FormaCLF, an OpenFileDialog, an
    /// fdToArray1DBmp_FclfBmp and an fdToVoid_2StrArray1DBmp. Those match fclf, dlgOpen, fdi1 and
    /// fdi2 here, so a target can pass all four on in that order.
    /// </summary>
    public delegate void fdToVoid_Form2StrFclfOpen_FDARRAY1DBMP(System.Windows.Forms.Form forma, string str1, string str2, FormaCLF fclf, System.Windows.Forms.OpenFileDialog dlgOpen, fdToVoid_FclfOpen_FDARRAY1DBMP fde, fdToArray1DBmp_FclfBmp fdi1, fdToVoid_2StrArray1DBmp fdi2);
    /// <summary>
    /// fd2 is an fdToR_Array3DR, the same type that fdToSgi_FormFclfSgi_FDR takes as its last
    /// parameter.
    /// </summary>
    public delegate void fdToVoid_Form2StrFclfOpen_FDSGI_FDR(System.Windows.Forms.Form forma, string str1, string str2, FormaCLF fclf, System.Windows.Forms.OpenFileDialog dlgOpen, fdToSgi_FclfSgi_FDR fd1, fdToR_Array3DR fd2);
    public delegate void fdToVoid_Form2StrFclfOpen_FDSGIFORM(System.Windows.Forms.Form forma, string str1, string str2, FormaCLF fclf, System.Windows.Forms.OpenFileDialog dlgOpen, fdToSgi_FormFclfSgi fd);
    /// <summary>
    /// fdi's type, fdToByte_Array1DRParSgi, is also the last parameter of fdToSgi_FclfSgi_FDBYTE,
    /// the type of fde, so fdi can be passed into fde.
    /// </summary>
    public delegate void fdToVoid_Form2StrFclfOpen_FDSGI_FDBYTE(System.Windows.Forms.Form forma, string str1, string str2, FormaCLF fclf, System.Windows.Forms.OpenFileDialog dlgOpen, fdToSgi_FclfSgi_FDBYTE fde, fdToByte_Array1DRParSgi fdi);
    /// <summary>
    /// fd2's type, fdToByte_Array3DByte, is the last parameter of fdToSgi_FclfSgi_FD3DBYTE, the
    /// type of fd1. It is also the last parameter of fdToSgi_FormFclfSgi_FDBYTE.
    /// </summary>
    public delegate void fdToVoid_Form2StrFclfOpen_FDSGI_FD3DBYTE(System.Windows.Forms.Form forma, string str1, string str2, FormaCLF fclf, System.Windows.Forms.OpenFileDialog dlgOpen, fdToSgi_FclfSgi_FD3DBYTE fd1, fdToByte_Array3DByte fd2);
    /// <summary>
    /// The first string parameter is named str rather than str1. Parameter names do not affect
    /// which methods can bind; only the types, their order and ref/out modifiers do.
    /// </summary>
    public delegate void fdToVoid_Form2StrFclfOpen_FDCSGIARRAY1DSTR(System.Windows.Forms.Form forma, string str, string str2, FormaCLF fclf, System.Windows.Forms.OpenFileDialog dlgOpen, fdToCsgi_FclfArray1DStr fd);
    public delegate void fdToVoid_Form2StrFclfOpen_FDSGIARRAY1DSTR(System.Windows.Forms.Form forma, string str1, string str2, FormaCLF fclf, System.Windows.Forms.OpenFileDialog dlgOpen, fdToSgi_FclfArray1DStr fd);
    public delegate void fdToVoid_Form2StrFclfOpen_FDBMP_FDR(System.Windows.Forms.Form forma, string str1, string str2, FormaCLF fclf, System.Windows.Forms.OpenFileDialog dlgOpen, fdToBmp_FclfBmp_FDR fde, fdToR_Array2DR fdi);
    /// <summary>
    /// Although named strs, the inner parameter is an fdToVoid_FclfOpen. That delegate takes a
    /// FormaCLF and an OpenFileDialog and returns nothing, unlike the value-returning inner
    /// delegates elsewhere.
    /// </summary>
    public delegate void fdToVoid_Form2StrFclfOpen_FDVOID(System.Windows.Forms.Form forma, string str1, string str2, FormaCLF fclf, System.Windows.Forms.OpenFileDialog dlgOpen, fdToVoid_FclfOpen strs);
    public delegate void fdToVoid_Form2StrFclfOpen_FDCSGICSGI(System.Windows.Forms.Form forma, string str, string str2, FormaCLF fclf, System.Windows.Forms.OpenFileDialog dlgOpen, fdToCsgi_FclfCsgi fd);
    /// <summary>
    /// There are no string parameters here: two bools come between the Form and the dialog, and a
    /// bound method must take them in that order.
    /// </summary>
    public delegate void fdToVoid_Form2BoolOpen(System.Windows.Forms.Form forma, bool boolvalor1, bool boolvalor2, System.Windows.Forms.OpenFileDialog dlgOpen);
    public delegate void fdToVoid_Form2StrOpen_FDBMPARRAY1DSTR(System.Windows.Forms.Form forma, string str1, string str2, System.Windows.Forms.OpenFileDialog dlgOpen, fdToBmp_Array1DStr fd);
    public delegate void fdToVoid_Form2StrOpen_FDBMPFORM(System.Windows.Forms.Form forma, string str1, string str2, System.Windows.Forms.OpenFileDialog dlgOpen, fdToBmp_FormBmp fd);
    public delegate void fdToVoid_Form2StrOpen_FDSGIBMP(System.Windows.Forms.Form forma, string str1, string str2, System.Windows.Forms.OpenFileDialog dlgOpen, fdToBmp_Sgi fd);
    /// <summary>
    /// Takes two OpenFileDialog instances and no inner delegate, so any work is fixed inside the
    /// bound method.
    /// </summary>
    public delegate void fdToVoid_Form2Str2Open(System.Windows.Forms.Form forma, string str1, string str2, System.Windows.Forms.OpenFileDialog dlgOpen1, System.Windows.Forms.OpenFileDialog dlgOpen2);
    public delegate void fdToVoid_Form2StrOpen_FDBMPBMP(System.Windows.Forms.Form forma, string str1, string str2, System.Windows.Forms.OpenFileDialog dlgOpen, fdToBmp_Bmp fd);
    /// <summary>
    /// Has no inner delegate; the FormaCLF and the dialog are all the bound method receives beyond
    /// the Form and the strings.
    /// </summary>
    public delegate void fdToVoid_Form2StrFclfOpen(System.Windows.Forms.Form forma, string str1, string str2, FormaCLF fclf, System.Windows.Forms.OpenFileDialog dlgOpen);
    public delegate void fdToVoid_Form2StrOpen_FDCSGI(System.Windows.Forms.Form forma, string str1, string str2, System.Windows.Forms.OpenFileDialog dlgOpen, fdToCsgi_Sgi fd);
    /// <summary>
    /// The ColecaoRadioButton sits between the FormaCLF and the dialog. Argument order must match
    /// exactly when a method is bound.
    /// </summary>
    public delegate void fdToVoid_Form2StrFclfCrbOpen(System.Windows.Forms.Form forma, string str1, string str2, FormaCLF fclf, ColecaoRadioButton crb, System.Windows.Forms.OpenFileDialog dlgOpen);
    public delegate void fdToVoid_Form2StrBoolFclfOpen_FDSGI(System.Windows.Forms.Form forma, string str1, string str2, bool boolvalor, FormaCLF fclf, System.Windows.Forms.OpenFileDialog dlgOpen, fdToSgi_FormBoolFclfSgi fd);
    /// <summary>
    /// The inner fdToCsgi_Array1DStr returns a CFantomaRGB built from a string array, not a Bitmap.
    /// </summary>
    public delegate void fdToVoid_Form2StrOpen_FDBMP(System.Windows.Forms.Form forma, string str1, string str2, System.Windows.Forms.OpenFileDialog dlgOpen, fdToCsgi_Array1DStr fd);
    public delegate void fdToVoid_Form2StrFclfCrbOpen_FDCRGB(System.Windows.Forms.Form forma, string str1, string str2, FormaCLF fclf, ColecaoRadioButton crb, System.Windows.Forms.OpenFileDialog dlgOpen, fdToCRGB_FclfCrbBmp fd);
    /// <summary>
    /// Its parameter list is identical to fdToVoid_Form2StrFclfOpen_FDSGIOPEN's. The two are still
    /// distinct types: a method group converts to either, but an instance of one cannot be assigned
    /// to the other without being wrapped, for example new T(d.Invoke).
    /// </summary>
    public delegate void fdToVoid_Form2StrFclfOpen_FDSGI(System.Windows.Forms.Form forma, string str1, string str2, FormaCLF fclf, System.Windows.Forms.OpenFileDialog dlgOpen, fdToSgi_FormFclfOpen fd);
    /// <summary>
    /// List&lt;string&gt; comes from System.Collections.Generic; there is no OpenFileDialog in this
    /// signature.
    /// </summary>
    public delegate void fdToVoid_Form2StrFclfListStr_FDSGI(System.Windows.Forms.Form forma, string str1, string str2, FormaCLF fclf, List<string> listaStr, fdToSgi_FclfListStr fd);
    public delegate void fdToVoid_Form2StrFclfPlhOpen_FDSGI(System.Windows.Forms.Form forma, string str1, string str2, FormaCLF fclf, Planilha plh, System.Windows.Forms.OpenFileDialog dlgOpen, fdToSgi_FormFclfPlhSgi fd);
    /// <summary>
    /// Takes a Planilha and two dialogs. The inner fdToSgi_Plh2Sgi is the only delegate parameter.
    /// </summary>
    public delegate void fdToVoid_Form2StrPlh2Open_FDSGI(System.Windows.Forms.Form forma, string str1, string str2, Planilha plh, System.Windows.Forms.OpenFileDialog dlgOpen1, System.Windows.Forms.OpenFileDialog dlgOpen2, fdToSgi_Plh2Sgi fd);
    public delegate void fdToVoid_Form2StrPlhOpen_FDCSGI(System.Windows.Forms.Form forma, string str, string str2, Planilha plh, System.Windows.Forms.OpenFileDialog dlgOpen, fdToCsgi_PlhCsgi fd);
    /// <summary>
    /// The inner fdToInt_PlhOutByteSgi has an out byte parameter. A method bound to it must declare
    /// that parameter out and assign it before returning normally.
    /// </summary>
    public delegate void fdToVoid_Form2StrPlhOpen_FDINT(System.Windows.Forms.Form forma, string str1, string str2, Planilha plh, System.Windows.Forms.OpenFileDialog dlgOpen, fdToInt_PlhOutByteSgi fd);
    public delegate void fdToVoid_Form2StrPlhOpen_FDSGI(System.Windows.Forms.Form forma, string str1, string str2, Planilha plh, System.Windows.Forms.OpenFileDialog dlgOpen, fdToSgi_PlhSgi fd);
    /// <summary>
    /// QualaLor.Planilha and QualaLor.fdToVoid_FormPlhSgiStr are written fully qualified. Inside
    /// namespace QualaLor they name the same types as the unqualified forms used elsewhere.
    /// </summary>
    public delegate void fdToVoid_Form2StrPlh2Open_FDVOID(System.Windows.Forms.Form forma, string str1, string str2, QualaLor.Planilha plh, System.Windows.Forms.OpenFileDialog dlgOpen1, System.Windows.Forms.OpenFileDialog dlgOpen2, QualaLor.fdToVoid_FormPlhSgiStr fd);
    public delegate void fdToVoid_Form2StrPlhOpen_FDBMP(System.Windows.Forms.Form forma, string str1, string str2, Planilha plh, System.Windows.Forms.OpenFileDialog dlgOpen, fdToBmp_PlhBmp fd);
    public delegate void fdToVoid_Form2StrPlhOpen_FDBMPSGI(System.Windows.Forms.Form forma, string str1, string str2, Planilha plh, System.Windows.Forms.OpenFileDialog dlgOpen, fdToBmp_PlhSgi fd);
    public delegate void fdToVoid_Form2StrPlhOpen_FDSGIFORM(System.Windows.Forms.Form forma, string str1, string str2, Planilha plh, System.Windows.Forms.OpenFileDialog dlgOpen, fdToSgi_FormPlhSgi fd);
    public delegate void fdToVoid_Form2StrOpen_FDSGISGI(System.Windows.Forms.Form forma, string str1, string str2, System.Windows.Forms.OpenFileDialog dlgOpen, fdToSgi_Sgi fd);
    /// <summary>
    /// Same parameter list as fdToVoid_Form2StrPlhOpen_FDSGI, since both end in fdToSgi_PlhSgi, yet
    /// the two are separate, non-interchangeable delegate types.
    /// </summary>
    public delegate void fdToVoid_Form2StrPlhOpen_FDSGISGI(System.Windows.Forms.Form forma, string str1, string str2, Planilha plh, System.Windows.Forms.OpenFileDialog dlgOpen, fdToSgi_PlhSgi fd);
    /// <summary>
    /// Despite the Open in its name, this delegate takes a FormaCLF and no Planilha; the inner fdi
    /// is the one typed on Planilha.
    /// </summary>
    public delegate void fdToVoid_Form2StrOpen_2FDBMPPLH(System.Windows.Forms.Form forma, string str1, string str2, FormaCLF fclf, System.Windows.Forms.OpenFileDialog dlgOpen, fdToBmp_FormFclfBmp_FDBMPPLH fde, fdToBmp_PlhBmp fdi);
    public delegate void fdToVoid_Form2StrPlhOpen_FDBMPOPEN(System.Windows.Forms.Form forma, string str1, string str2, Planilha plh, System.Windows.Forms.OpenFileDialog dlgOpen, fdToVoid_FormPlhOpen fd);
    public delegate void fdToVoid_Form2StrFclfPlhOpen_FDBMP(System.Windows.Forms.Form forma, string str1, string str2, FormaCLF fclf, Planilha plh, System.Windows.Forms.OpenFileDialog dlgOpen, fdToBmp_FclfPlhBmp fd);
    /// <summary>
    /// Shares its exact signature with fdToVoid_Form2StrPlhOpen_FDBMPOPEN, because both take an
    /// fdToVoid_FormPlhOpen.
    /// </summary>
    public delegate void fdToVoid_Form2StrPlhOpen_FDVOID(System.Windows.Forms.Form forma, string str1, string str2, Planilha plh, System.Windows.Forms.OpenFileDialog dlgOpen, fdToVoid_FormPlhOpen fd);
    public delegate void fdToVoid_Form2StrOpen_FDVOIDOPEN(System.Windows.Forms.Form forma, string str1, string str2, System.Windows.Forms.OpenFileDialog dlgOpen, fdToVoid_FormOpen fd);
    /// <summary>
    /// fdToVoid_Form2StrOpen_FDOPEN declares the same parameters, ending in fdToVoid_Open. A method
    /// fits both, but instances cannot be mixed between the two types.
    /// </summary>
    public delegate void fdToVoid_Form2StrOpen_FDVOID(System.Windows.Forms.Form forma, string str1, string str2, System.Windows.Forms.OpenFileDialog dlgOpen, fdToVoid_Open fd); 
    public delegate void fdToVoid_Form2StrOpen_FDSGIARRAY1DSTR(System.Windows.Forms.Form forma, string str1, string str2, System.Windows.Forms.OpenFileDialog dlgOpen, fdToSgi_Array1DStr fd);
    /// <summary>
    /// The bool comes before the FormaCLF and the ColecaoRadioButton. This order differs from the
    /// inner fdToBmp_FclfBoolCrbBmp used by fdToVoid_Form2StrBoolFclfCrbOpen_FDBMPBMP.
    /// </summary>
    public delegate void fdToVoid_Form2StrBoolFclfCrbOpen_FDBMP(System.Windows.Forms.Form forma, string str1, string str2, bool boolvalor, FormaCLF fclf, ColecaoRadioButton crb, System.Windows.Forms.OpenFileDialog dlgOpen, fdToBmp_FormBoolFclfCrbBmp fd);
    public delegate void fdToVoid_Form2StrOpen_FDSGIOPEN(System.Windows.Forms.Form forma, string str1, string str2, System.Windows.Forms.OpenFileDialog dlgOpen, fdToSgi_Open fd);
    public delegate void fdToVoid_Form2StrOpen_FDBMPOPEN(System.Windows.Forms.Form forma, string str1, string str2, System.Windows.Forms.OpenFileDialog dlgOpen, fdToBmp_Open fd);
    public delegate void fdToVoid_Form2StrEnumOpen_FDBMPOPEN(System.Windows.Forms.Form forma, string str1, string str2, EnumImplementacaoDICOM enumvalor, System.Windows.Forms.OpenFileDialog dlgOpen, fdToBmp_EnumOpen fd);
    public delegate void fdToVoid_Form2StrBoolFclfCrbOpen_FDBMPBMP(System.Windows.Forms.Form forma, string str1, string str2, bool boolValor, FormaCLF fclf, ColecaoRadioButton crb, System.Windows.Forms.OpenFileDialog dlgOpen, fdToBmp_FclfBoolCrbBmp fd);
    public delegate void fdToVoid_Form2StrFclfCrbOpen_FDBMPOPEN(System.Windows.Forms.Form forma, string str1, string str2, FormaCLF fclf, ColecaoRadioButton crb, System.Windows.Forms.OpenFileDialog dlgOpen, fdToBmp_FclfCrbOpen fd);
    /// <summary>
    /// A plain void delegate over two strings and a Bitmap array. It appears as the final inner
    /// delegate of the ARRAY1DBMP outer delegates. The signature does not constrain the array's
    /// length, so an empty or null array type-checks.
    /// </summary>
    public delegate void fdToVoid_2StrArray1DBmp(string str1, string str2, Bitmap[] vtBmp);
    /// <summary>
    /// Takes an EnumTipoOperacaoMatematica and two dialogs but no inner delegate.
    /// </summary>
    public delegate void fdToVoid_Form2StrEnum2Open(System.Windows.Forms.Form forma, string str1, string str2, EnumTipoOperacaoMatematica enumvalor, System.Windows.Forms.OpenFileDialog dlgOpen1, System.Windows.Forms.OpenFileDialog dlgOpen2);
    /// <summary>
    /// Takes no OpenFileDialog. The inner fde is typed QualaLor.fdToVoid_FormFclfPlh and returns
    /// nothing.
    /// </summary>
    public delegate void fdToVoid_Form2StrFclfPlh_FDVOID(System.Windows.Forms.Form forma, string str1, string str2, FormaCLF fclf, Planilha plh, QualaLor.fdToVoid_FormFclfPlh fde);
    public delegate void fdToVoid_Form2StrEnumOpen_FDSGI(System.Windows.Forms.Form forma, string str1, string str2, EnumMedidasTendencia enumvalor, System.Windows.Forms.OpenFileDialog dlgOpen, fdToSgi_EnumSgi fd);
    public delegate void fdToVoid_Form2StrFclfCrbOpen_FDBMPBMP(System.Windows.Forms.Form forma, string str1, string str2, FormaCLF fclf, ColecaoRadioButton crb, System.Windows.Forms.OpenFileDialog dlgOpen, fdToBmp_FclfCrbBmp fd);
    /// <summary>
    /// The inner fdToSgi_Form2FclfSgi takes Form, FormaCLF, FormaCLF and CFantoma. So the outer
    /// fclf1 and fclf2 line up with it in the same order.
    /// </summary>
    public delegate void fdToVoid_Form2Str2FclfOpen_FDSGI(System.Windows.Forms.Form forma, string str1, string str2, FormaCLF fclf1, FormaCLF fclf2, System.Windows.Forms.OpenFileDialog dlgOpen, fdToSgi_Form2FclfSgi fd);
    /// <summary>
    /// Carries both an EnumProjecaoDeImagem and a VetorDados beside the FormaCLF, before the
    /// dialog.
    /// </summary>
    public delegate void fdToVoid_Form2StrEnumFclfVDOpen_FDBMP(System.Windows.Forms.Form forma, string str1, string str2, EnumProjecaoDeImagem enumvalor, FormaCLF fclf, VetorDados vetor, System.Windows.Forms.OpenFileDialog dlgOpen, fdToBmp_EnumFclfVDSgi fd);
    public delegate void fdToVoid_Form2StrEnumBoolOpen_FDBMP(System.Windows.Forms.Form forma, string str1, string str2, EnumDeteccaoFronteirasImagensColoridas enumvalor, bool boolvalor, System.Windows.Forms.OpenFileDialog dlgOpen, fdToBmp_EnumBoolBmp fd);
    public delegate void fdToVoid_Form2StrFclfCrbOpen_FDSGI(System.Windows.Forms.Form forma, string str1, string str2, FormaCLF fclf, ColecaoRadioButton crb, System.Windows.Forms.OpenFileDialog dlgOpen, fdToSgi_FclfCrbSgi fd);
    public delegate void fdToVoid_Form2StrBoolOpen_FDSGI(System.Windows.Forms.Form forma, string str1, string str2, bool boolvalor, System.Windows.Forms.OpenFileDialog dlgOpen, fdToSgi_BoolSgi fd);
    public delegate void fdToVoid_Form2StrFclf2Open_FDSGI(System.Windows.Forms.Form forma, string str1, string str2, FormaCLF fclf, System.Windows.Forms.OpenFileDialog dlgOpen1, System.Windows.Forms.OpenFileDialog dlgOpen2, fdToSgi_Fclf2Sgi fd);
    /// <summary>
    /// Has no Form or strings: two FormaCLF values plus an fdToSgi_Pt3RStr, which maps a Point3D, a
    /// double and a string to a CFantoma.
    /// </summary>
    public delegate void fdToVoid_2Fclf_FDSGI(FormaCLF fclf1, FormaCLF fclf2, fdToSgi_Pt3RStr fd);
    public delegate void fdToVoid_Form2StrCrb2Open_FDSGI(System.Windows.Forms.Form forma, string str1, string str2, ColecaoRadioButton crb, System.Windows.Forms.OpenFileDialog dlgOpen1, System.Windows.Forms.OpenFileDialog dlgOpen2, fdToSgi_Crb2Sgi fd);
    public delegate void fdToVoid_Form2StrBoolFclfCrbStrOpen_FDSGISGI(System.Windows.Forms.Form forma, string str1, string str2, bool boolValor, FormaCLF fclf, ColecaoRadioButton crb, string str3, System.Windows.Forms.OpenFileDialog dlgOpen, fdToSgi_FclfBoolCrbStrSgi fd);
    /// <summary>
    /// fdToBmps_Open returns one Bitmap per call, not a collection.
    /// </summary>
    public delegate void fdToVoid_Form2StrOpen_FDBMPsOPEN(System.Windows.Forms.Form forma, string str1, string str2, System.Windows.Forms.OpenFileDialog dlgOpen, fdToBmps_Open fd);
    public delegate void fdToVoid_Form2StrBoolOpen(System.Windows.Forms.Form forma, string str1, string str2, bool boolvalor, System.Windows.Forms.OpenFileDialog dlgOpen);
    public delegate void fdToVoid_Form2StrOpen(System.Windows.Forms.Form forma, string str1, string str2, System.Windows.Forms.OpenFileDialog dlgOpen);
    /// <summary>
    /// fdi1 maps a Bitmap to a Bitmap array and fdi2 consumes two strings and a Bitmap array.
    /// fdi1's output type therefore matches the array fdi2 accepts.
    /// </summary>
    public delegate void fdToVoid_Form2StrOpen_FDARRAY1DBMP(System.Windows.Forms.Form forma, string str1, string str2, System.Windows.Forms.OpenFileDialog dlgOpen, fdToVoid_Open_FDARRAY1DBMP fde, fdToArray1DBmp_Bmp fdi1, fdToVoid_2StrArray1DBmp fdi2);
    public delegate void fdToVoid_Form2StrOpen_FDOPEN(System.Windows.Forms.Form forma, string str1, string str2, System.Windows.Forms.OpenFileDialog dlgOpen, fdToVoid_Open fd);
    public delegate void fdToVoid_Form2StrOpen_FDSGICSGI(System.Windows.Forms.Form forma, string str1, string str2, System.Windows.Forms.OpenFileDialog dlgOpen, fdToSgi_Csgi fd);
    public delegate void fdToVoid_Form2StrPlhOpen(System.Windows.Forms.Form forma, string str1, string str2, Planilha plh, System.Windows.Forms.OpenFileDialog dlgOpen);
    public delegate void fdToVoid_Form2StrPlhOpen_FDSGIOPEN(System.Windows.Forms.Form forma, string str1, string str2, Planilha plh, System.Windows.Forms.OpenFileDialog dlgOpen, fdToSgi_FormPlhOpen fd);
    /// <summary>
    /// Like fdToVoid_FclfOpen but with a ColecaoRadioButton; neither takes a Form or strings.
    /// </summary>
    public delegate void fdToVoid_FclfCrbOpen(FormaCLF fclf, ColecaoRadioButton crb, System.Windows.Forms.OpenFileDialog dlgOpen);
    public delegate void fdToVoid_FclfOpen(FormaCLF fclf, System.Windows.Forms.OpenFileDialog dlgOpen);
    
    /// <summary>
    /// This is the first of the value-returning delegates. If instances are combined into a
    /// multicast delegate, invoking it returns only the last target's result. If a target throws,
    /// the targets after it are not called.
    /// </summary>
    public delegate System.Drawing.Bitmap fdToBmp_Str(string strNomeArquivoBMP);
    public delegate System.Drawing.Bitmap fdToBmp_StrBmp(string str, Bitmap bmp);
    /// <summary>
    /// Maps a CFantoma to a Bitmap; this is the inner delegate type taken by
    /// fdToVoid_Form2StrOpen_FDSGIBMP.
    /// </summary>
    public delegate System.Drawing.Bitmap fdToBmp_Sgi(CFantoma fan);
    /// <summary>
    /// Returns a single Bitmap from an OpenFileDialog; the plural in the name is not reflected in
    /// the return type.
    /// </summary>
    public delegate System.Drawing.Bitmap fdToBmps_Open(OpenFileDialog dlgOpen);
    public delegate System.Drawing.Bitmap fdToBmp_vtCoresBmp(vtCores vtcores, Bitmap bmp);
    /// <summary>
    /// Rectangle is aliased to System.Drawing.Rectangle, so retCorte uses integer X, Y, Width and
    /// Height.
    /// </summary>
    public delegate System.Drawing.Bitmap fdToBmp_RetBmp(Rectangle retCorte, Bitmap bmp);
    /// <summary>
    /// fdToCsgi_Sgi and fdToSgi_Csgi convert in opposite directions between CFantoma and
    /// CFantomaRGB. Each is its own type, so a method matching one cannot bind to the other.
    /// </summary>
    public delegate QualaLor.CFantomaRGB fdToCsgi_Sgi(CFantoma fan);
    public delegate QualaLor.CFantomaRGB fdToCsgi_Str(string str);
    public delegate QualaLor.CFantomaRGB fdToCsgi_Array1DStr(string[] strs);
    /// <summary>
    /// ArrayList is the non-generic collection from System.Collections. Its elements are typed
    /// object, so the signature does not fix what lista contains.
    /// </summary>
    public delegate QualaLor.CFantomaRGB fdToCsgi_ArrayListCsgi(ArrayList lista, CFantomaRGB fanrgb);
    public delegate QualaLor.CFantomaRGB fdToCsgi_CsgiBmp(CFantomaRGB fanrgb, Bitmap bmp);
    public delegate QualaLor.CFantoma fdToSgi_Csgi(CFantomaRGB fanrgb);
    public delegate QualaLor.CFantomaRGB fdToCsgi_FclfCsgi(QualaLor.FormaCLF fclf, QualaLor.CFantomaRGB fanrgb);
    public delegate QualaLor.CFantomaRGB fdToCsgi_FclfArray1DStr(QualaLor.FormaCLF fclf, string[] strs);
    /// <summary>
    /// Combines two CFantomaRGB inputs into one; the signature does not say whether either input
    /// may be null.
    /// </summary>
    public delegate QualaLor.CFantomaRGB fdToCsgi_2Csgi(QualaLor.CFantomaRGB fanrgb1, QualaLor.CFantomaRGB fanrgb2);
    public delegate QualaLor.CFantomaRGB fdToCsgi_PlhCsgi(Planilha plh, QualaLor.CFantomaRGB fanrgb);
    public delegate void fdToVoid_Csgi(CFantomaRGB fanrgb);
    public delegate QualaLor.CFantoma fdToSgi_Open(OpenFileDialog dlgOpen);
    /// <summary>
    /// The dialog is paired with an fdToSgi_Sgi, which takes and returns a CFantoma.
    /// </summary>
    public delegate QualaLor.CFantoma fdToSgi_Open_FDSGI(OpenFileDialog dlgOpen, fdToSgi_Sgi fd);
    public delegate QualaLor.CFantoma fdToSgi_FormFclf(System.Windows.Forms.Form forma, QualaLor.FormaCLF fclf);
    /// <summary>
    /// Takes a double valor between the Form and the CFantoma; no unit or range is implied by the
    /// type.
    /// </summary>
    public delegate QualaLor.CFantoma fdToSgi_FormRSgi(System.Windows.Forms.Form forma, double valor, CFantoma fan);
    public delegate QualaLor.CFantoma fdToSgi_FormFclfPlhSgi(Form forma, FormaCLF fclf, Planilha plh, CFantoma fan);
    public delegate QualaLor.CFantoma fdToSgi_FclfPlhSgi(FormaCLF fclf, Planilha plh, CFantoma fan);
    public delegate QualaLor.CFantoma fdToSgi_FormEnumFclfArray1DStr(Form forma, EnumTipoReamostragem enumvalor, FormaCLF fclf, string[] strs);
    public delegate QualaLor.CFantoma fdToSgi_FormEnumFclfSgi(Form forma, EnumTipoReamostragem enumvalor, FormaCLF fclf, CFantoma fan);
    /// <summary>
    /// Point is aliased to System.Windows.Point with double X and Y. The alias wins over
    /// System.Drawing.Point, which the using System.Drawing directive also brings in, so
    /// System.Drawing.Point values must be converted before being passed.
    /// </summary>
    public delegate QualaLor.CFantoma fdToSgi_FormEnumPtSgi(Form forma, EnumTipoReamostragem enumvalor, Point ptr2d, CFantoma fan);
    public delegate QualaLor.CFantoma fdToSgi_EnumFclfSgi(EnumTipoReamostragem enumvalor, FormaCLF fclf, CFantoma fan);
    /// <summary>
    /// Differs from fdToSgi_FormFclfSgi_FDBYTE only in its last parameter: here an fdToR_Array3DR,
    /// there an fdToByte_Array3DByte.
    /// </summary>
    public delegate QualaLor.CFantoma fdToSgi_FormFclfSgi_FDR(Form forma, FormaCLF fclf, CFantoma fan, fdToR_Array3DR fd);
    public delegate QualaLor.CFantoma fdToSgi_FormFclfSgi_FDBYTE(Form forma, FormaCLF fclf, CFantoma fan, fdToByte_Array3DByte fd);
    public delegate QualaLor.CFantoma fdToSgi_FclfSgi_FDBYTE(FormaCLF fclf, CFantoma fan, fdToByte_Array1DRParSgi fd);
    public delegate QualaLor.CFantoma fdToSgi_FclfSgi_FD3DBYTE(FormaCLF fclf, CFantoma fan, fdToByte_Array3DByte fd);
    public delegate QualaLor.CFantoma fdToSgi_FormFclfOpen(Form forma, FormaCLF fclf, OpenFileDialog dlgOpen);
    public delegate QualaLor.CFantoma fdToSgi_FormPlhOpen(Form forma, Planilha plh, OpenFileDialog dlgOpen);
    public delegate QualaLor.CFantoma fdToSgi_FormPlhSgi(Form forma, Planilha plh, CFantoma fan);
    public delegate QualaLor.CFantoma fdToSgi_FormFclfRSgi(Form forma, FormaCLF fclf, double valor, CFantoma fan);
    public delegate QualaLor.CFantoma fdToSgi_FormFclfSgi(Form forma, FormaCLF fclf, CFantoma fan);
    public delegate QualaLor.CFantoma fdToSgi_FormCrbSgi(System.Windows.Forms.Form forma, QualaLor.ColecaoRadioButton crb, QualaLor.CFantoma fan);
    /// <summary>
    /// CSzs3D is passed as is between the EnumTipoReamostragem and the CFantoma.
    /// </summary>
    public delegate QualaLor.CFantoma fdToSgi_FormEnumSzs3Sgi(System.Windows.Forms.Form forma, QualaLor.EnumTipoReamostragem enumvalor, QualaLor.CSzs3D szs3, QualaLor.CFantoma fan);
    public delegate QualaLor.CFantoma fdToSgi_FormBoolFclf(Form forma, bool boolValor, FormaCLF fclf);
    public delegate QualaLor.CFantoma fdToSgi_FormBoolFclfSgi(Form forma, bool boolvalor, FormaCLF fclf, CFantoma fan);
    public delegate QualaLor.CFantoma fdToSgi_FormBoolSgi(Form forma, bool boolvalor, CFantoma fan);
    public delegate QualaLor.CFantoma fdToSgi_BmpSgi(Bitmap bmp, CFantoma fan);
    /// <summary>
    /// EnumMedidasTendenciaCentral is a different type from EnumMedidasTendencia, which is used by
    /// fdToVoid_Form2StrEnumOpen_FDSGI. A value of one cannot be passed for the other without an
    /// explicit conversion.
    /// </summary>
    public delegate QualaLor.CFantoma fdToSgi_Enum2FclfSgi(EnumMedidasTendenciaCentral enumvalor, FormaCLF fclf1, FormaCLF fclf2, CFantoma fan);
    public delegate QualaLor.CFantoma fdToSgi_FclfBoolCrbStrSgi(FormaCLF fclf, bool boolvalor, ColecaoRadioButton crb, string str, CFantoma fan);
    public delegate QualaLor.CFantoma fdToSgi_Form2FclfSgi(System.Windows.Forms.Form forma,QualaLor.FormaCLF fclf1,QualaLor.FormaCLF fclf2,QualaLor.CFantoma fan);
    /// <summary>
    /// Its trailing fdToSgi_RSgi matches fdi in fdToVoid_Form2StrFclfOpen_2FDSGI, which lets that
    /// outer delegate's target chain the two.
    /// </summary>
    public delegate QualaLor.CFantoma fdToSgi_FormFclfSgi_FDSGI(Form forma, FormaCLF fclf, CFantoma fan, fdToSgi_RSgi fd);
    /// <summary>
    /// Point3D comes from System.Windows.Media.Media3D and uses double coordinates; the type fixes
    /// no unit.
    /// </summary>
    public delegate QualaLor.CFantoma fdToSgi_Pt3RStr(Point3D ptr3d, double valor, string str);
    public delegate QualaLor.CFantoma fdToSgi_VDSgi(VetorDados vetor, CFantoma fan);  
    /// <summary>
    /// Its two delegate parameters have the same types as fdi1 and fdi2 in
    /// fdToVoid_Form2StrFclfOpen_FDARRAY1DBMP, which is what makes the forwarding there type-check.
    /// </summary>
    public delegate void fdToVoid_FclfOpen_FDARRAY1DBMP(FormaCLF fclf, System.Windows.Forms.OpenFileDialog dlgOpen, fdToArray1DBmp_FclfBmp fde, fdToVoid_2StrArray1DBmp fdi);

    /// <summary>
    /// out byte valor must be assigned by any bound method before it returns normally. Callers must
    /// pass a variable with out, not a value.
    /// </summary>
    public delegate int fdToInt_PlhOutByteSgi(Planilha plh, out byte valor, CFantoma fan);
    
    /// <summary>
    /// This takes a Form before the FormaCLF. It is therefore not the same type as the inner
    /// fdToCRGB_FclfCrbBmp used by fdToVoid_Form2StrFclfCrbOpen_FDCRGB.
    /// </summary>
    public delegate CRGB fdToCRGB_FormFclfCrbBmp(Form forma, FormaCLF fclf, ColecaoRadioButton crb, Bitmap bmp);
    /// <summary>
    /// Form and OpenFileDialog are written unqualified from here on. Through using
    /// System.Windows.Forms they name the same types as the fully qualified forms above.
    /// </summary>
    public delegate void fdToVoid_Form2Str2Open_FD2CSGI(Form forma, string str1, string str2, OpenFileDialog dlgOpen1, OpenFileDialog dlgOpen2, fdToCsgi_2Csgi fd);
    public delegate void fdToVoid_Form2Str2Open_FDBMP(Form forma, string str1, string str2, OpenFileDialog dlgOpen1, OpenFileDialog dlgOpen2, fdToBmp_2Bmp fd);
    /// <summary>
    /// Takes two enums, an EnumVisualBMP and an EnumMedidasTendencia, in place of the usual two
    /// strings. There is no inner delegate.
    /// </summary>
    public delegate void fdToVoid_Form2EnumVisualFclfOpen(System.Windows.Forms.Form forma, QualaLor.EnumVisualBMP enumvalor1, QualaLor.EnumMedidasTendencia enumvalor2, QualaLor.FormaCLF fclf, System.Windows.Forms.OpenFileDialog dlgOpen);
    public delegate void fdToVoid_Form2Str2Open_FDCSGIBMP(Form forma, string str1, string str2, OpenFileDialog dlgOpen1, OpenFileDialog dlgOpen2, fdToCsgi_CsgiBmp fd);
    public delegate void fdToVoid_Form2Str2Open_FDBMPSGI(Form forma, string str1, string str2, OpenFileDialog dlgOpen1, OpenFileDialog dlgOpen2, fdToSgi_BmpSgi fd);
    public delegate void fdToVoid_Form2Str2Open_FDSGI(Form forma, string str1, string str2, OpenFileDialog dlgOpen1, OpenFileDialog dlgOpen2, fdToSgi_2Sgi fd);
    /// <summary>
    /// fde's type, fdToVoid_2Fclf_FDSGI, takes fclf1, fclf2 and an fdToSgi_Pt3RStr, the same type
    /// as fdi. So a target can call fde with the two FormaCLF values and fdi.
    /// </summary>
    public delegate void fdToVoid_Form2Str2Fclf_FDVOID(Form forma, string str1,string str2, FormaCLF fclf1, FormaCLF fclf2, fdToVoid_2Fclf_FDSGI fde, fdToSgi_Pt3RStr fdi);
    /// <summary>
    /// Takes an array of dialogs instead of fixed ones. The signature fixes neither the array's
    /// length nor whether it may be null or empty.
    /// </summary>
    public delegate void fdToVoid_Form2StrArray1DOpen_FDVOID(Form forma, string str1,string str2, OpenFileDialog[] vtdlgOpen, fdToVoid_FormArray1DSgi fd);
}
