using System;
using System.Drawing;
using System.Windows;
using System.Windows.Media.Media3D;
using System.Windows.Controls.DataVisualization.Charting;

using Microsoft.Win32;

using HelixToolkit;
using HelixToolkit.Wpf;

using Xceed.Wpf.Toolkit;

using System.Drawing.Imaging;



using System.Windows.Markup;


using System.Numerics;

using System.Windows.Forms.DataVisualization.Charting;

using System.Windows.Controls;

using System.Windows.Media.Effects;
using System.IO.Compression;
using WP = System.Windows.Point;

namespace QualaLor
{
    // Delegate que retorna um Vol e aceita FormaCLF
    public unsafe delegate VolumeOfInterest VolumeFromClf(FormaCLF fclf);

    // Delegate que retorna um Vol e aceita Planilha
    public unsafe delegate VolumeOfInterest VolumeFromSpreadsheet(Planilha plh);
}
