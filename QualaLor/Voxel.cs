/*
 * Holds four integers X, Y, Z and W, built from doubles, points or strings and written back out as
 * text. Fractional inputs are truncated, and strings go through CConverteMistas.ToInt.
 */
using System; using System.Windows; using System.Windows.Media; using System.Windows.Controls; using System.Windows.Media.Media3D; using Microsoft.Win32;



namespace QualaLor{public struct Voxel{public Voxel (Int32 aresta,Int32 id){X=aresta;  Y=aresta; Z=aresta; W=id;}
public Voxel (Int32  colunasE,Int32 linhasE,Int32 fatiasE,Int32 id){X=colunasE; Y=linhasE; Z=fatiasE; W=id;}
/// <summary>
/// The casts truncate toward zero, so 2.9 becomes 2 and -2.9 becomes -2.
/// </summary>
public Voxel(Double colunasE,Double linhasE,Double fatiasE,Int32 id):this((Int32)colunasE,(Int32)linhasE,(Int32)fatiasE,id){}
public Voxel(Point3D ptr,Int32 id):this((Int32)ptr.X,(Int32)ptr.Y,(Int32)ptr.Z,id){}
public Voxel(CSzs3D  szs3,Int32 id):this(CPoint3DCollection.ToPoint3D(szs3),id){}
/// <summary>
/// Reads entries 0 to 3 as X, Y, Z, W and ignores any extra entries; fewer than four throws
/// IndexOutOfRangeException.
/// </summary>
public Voxel(String[] strsCLFId):this(CConverteMistas.ToInt(strsCLFId[0]),CConverteMistas.ToInt(strsCLFId[1]),CConverteMistas.ToInt(strsCLFId[2]),CConverteMistas.ToInt(strsCLFId[3])){}




public Voxel(Point4D ptr4dXYZUd):this((Int32)ptr4dXYZUd.X,(Int32)ptr4dXYZUd.Y,(Int32)ptr4dXYZUd.Z,(Int32)ptr4dXYZUd.W){}
/// <summary>
/// Writes X, Y, Z, W in the order the string-array constructor reads them, so X=1, Y=2, Z=3, W=4
/// with ';' gives "1;2;3;4".
/// </summary>
public static String ToString (Voxel voxel ,  Char cSeparadorCoordenadas )
{ return voxel.X .ToString ( )+cSeparadorCoordenadas.ToString ( ) +
         voxel.Y .ToString ( )+cSeparadorCoordenadas.ToString ( ) +
         voxel.Z .ToString ( )+cSeparadorCoordenadas.ToString ( ) +voxel.W.ToString ( );  }
public Int32 X { get;  set;  }
public Int32 Y { get;  set;  }
public Int32 Z { get;  set;  }    
public Int32 W { get;  set;  }
public   static  Voxel ToVoxel (String  strC, String strL, String strF,String strId)
{return new Voxel (CConverteMistas.ToInt(strC),CConverteMistas.ToInt(strL),CConverteMistas.ToInt(strF),CConverteMistas.ToInt(strId));
}

}}
