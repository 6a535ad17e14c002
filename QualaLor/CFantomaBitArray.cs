/*
 * Extends CFantomaBASE with a settable array of BitArray buffers, passing each constructor
 * argument unchanged to the matching base constructor.
 */
using System.Collections;

namespace QualaLor
{
    public class CFantomaBitArray : CFantomaBASE
    {
        public CFantomaBitArray() : base() { }
        public CFantomaBitArray( Szi3D szi3d ) : base( szi3d ) { }
        public CFantomaBitArray( System.Windows.Media.Media3D.Point3D ptr3dfan ) : base( ptr3dfan ) { }

        /// <summary>
        /// Acesso ao buffer BitArray[]
        /// </summary>
        public BitArray[] BufBitArray
        {
            // No constructor sets this property, so it stays null until a caller assigns an array.
            get; set;
        }
    }
}
