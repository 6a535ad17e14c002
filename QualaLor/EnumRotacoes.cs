/*
 * Declares six values, two for each of the axes Z, Y and X, each with a Horario and an Anti form
 * ending in 90.
 */
using System;
using System.Windows;
using System.Windows.Media.Media3D;
using System.Windows.Forms;

using Microsoft.Win32;
using AForge.Imaging;


namespace QualaLor
{
    public enum EnumRotacoes
    {
        ZHorario90,
        ZAnti90,
        YHorario90,
        YAnti90,
        XHorario90,
        XAnti90
    } // Enum

} // QualaLor
