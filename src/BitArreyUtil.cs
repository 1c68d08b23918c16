/*
 * Treats a byte array as a bit string numbered from the most significant bit of byte 0, so
 * position 0 is mask 0x80 of byte 0 and position 9 is mask 0x40 of byte 1. Unsigned integers are
 * packed into runs of those bits, most significant bit first.
 */
using UnityEngine;

public static class BitArreyUtil
{
	private static readonly byte[] itsBitTableP = new byte[] { 0x80, 0x40, 0x20, 0x10, 0x08, 0x04, 0x02, 0x01 };
	private static readonly byte[] itsBitTableN = new byte[] { 0x7f, 0xbf, 0xdf, 0xef, 0xf7, 0xfb, 0xfd, 0xfe };

	public static void SetBit( byte[] theByteArrey, int thePosition, bool theValue )
	{
		//== 引数のビットアレイのビット位置を0か1にセットする ==//
		int theIndex = thePosition / 8;
		int theSubpos = thePosition % 8;
		// Positions past the end of the array are ignored here, and GetBit reads them as false.
		if ( theIndex < theByteArrey.Length ) {
			if ( theValue ) {
				theByteArrey[theIndex] |= itsBitTableP[theSubpos];
			}
			else {
				theByteArrey[theIndex] &= itsBitTableN[theSubpos];
			}
		}
	}


	public static bool GetBit( byte[] theByteArrey, int thePosition )
	{
		//== 引数のビットアレイのビット位置の0か1チェックを返す ==//
		bool isSet = false;
		int theIndex = thePosition / 8;
		int theSubpos = thePosition % 8;
		if ( theIndex < theByteArrey.Length ) {
			isSet = ( 0 < ( theByteArrey[theIndex] & itsBitTableP[theSubpos] ) );
		}
		return isSet;
	}


	public static void SetInt( byte[] theByteArrey, int thePosition, int theLength, int theValue )
	{
		//== 引数のビットアレイのビット位置から指定したビット長の数値を作成 ==//
		int theSubpos = thePosition + theLength - 1;
		for ( int i = 0; i < theLength; i++ ) {
			SetBit( theByteArrey, ( theSubpos - i ), ( 0 < theValue % 2 ) );
			theValue /= 2;
		}
	}


	public static int GetInt( byte[] theByteArrey, int thePosition, int theLength )
	{
		//== 引数のビットアレイのビット位置から指定したビット長の数値を取得を返す ==//
		int thePow = 0;
		// Reads bits left to right, doubling the total before each one. On byte 0x87, GetInt(a, 1,
		// 7) reads 0000111 and returns 7.
		for ( int i = 0; i < theLength; i++ ) {
			thePow *= 2;
			if ( GetBit( theByteArrey, thePosition + i ) ) {
				thePow++;
			}
		}
		return thePow;
	}
}
