/*
 * Tests the bit-field helper and the volume manager directly, without a scripted run. For
 * BitArreyUtil, position 0 is the top bit of the first byte and values run from their top bit
 * down. For AudioVolumeManager, a position from 0 to 1000 maps to a listener volume of
 * (101^(p/1000) − 1) / 100, and the position is clamped when set and when read back.
 */
using UnityEngine;
using Xunit;

// The game keeps its state in statics, so no two tests run at once.
[assembly: CollectionBehavior( DisableTestParallelization = true )]

public class BitArreyUtilTests
{
	[Fact]
	public void SetIntWritesTheValueFromTheTopBitDown()
	{
		byte[] theField = { 0x00 };
		BitArreyUtil.SetInt( theField, 0, 8, 0x07 );
		Assert.Equal( 0x07, theField[0] );
		// Value 7 in 8 bits lands in the low bits of the byte, so position 7 is 0x01 and position
		// 0 is 0x80.
		Assert.True( BitArreyUtil.GetBit( theField, 7 ) );
		Assert.False( BitArreyUtil.GetBit( theField, 0 ) );
	}

	[Fact]
	public void GetIntReadsAPartOfTheField()
	{
		byte[] theField = { 0xb5, 0x80 };
		// 0xb5 is 10110101. Bits 1 to 7 give 0110101 (0x35), bits 0 to 3 give 1011, and bits 7 to
		// 10 run across the bytes as 1100.
		Assert.Equal( 0x35, BitArreyUtil.GetInt( theField, 1, 7 ) );
		Assert.Equal( 0x0b, BitArreyUtil.GetInt( theField, 0, 4 ) );
		Assert.Equal( 0x0c, BitArreyUtil.GetInt( theField, 7, 4 ) );
	}

	[Fact]
	public void PositionsPastTheEndAreIgnoredAndReadFalse()
	{
		byte[] theField = { 0xff };
		BitArreyUtil.SetBit( theField, 8, false );
		BitArreyUtil.SetBit( theField, 3, false );
		Assert.Equal( 0xef, theField[0] );
		Assert.False( BitArreyUtil.GetBit( theField, 8 ) );
		// After clearing bit 3 the byte is 11101111. Bits 3 to 8 read 01111 plus a 0 for position
		// 8, which is 011110 (0x1e).
		Assert.Equal( 0x1e, BitArreyUtil.GetInt( theField, 3, 6 ) );
	}
}


public class AudioVolumeManagerTests
{
	const string itsKey = "UserPrefs_AudioVolume";

	static AudioVolumeManager NewManager( int theDefault )
	{
		// The key and the default are set while the object is inactive, and it is activated only
		// after they are in place.
		Host.Reset();
		var theObject = new GameObject( "Volume" );
		theObject.SetActive( false );
		var theManager = theObject.AddComponent<AudioVolumeManager>();
		theManager.itsPrefsKey = itsKey;
		theManager.itsDefaultPosition = theDefault;
		theObject.SetActive( true );
		return theManager;
	}

	[Fact]
	public void PositionSetsTheVolumeOnItsLogScaleAndIsClamped()
	{
		Player.FirstStart();
		AudioVolumeManager theManager = NewManager( 500 );
		Assert.Equal( 500, theManager.RefVolumePosition() );
		// 500 gives (√101 − 1) / 100 ≈ (10.05 − 1) / 100 ≈ 0.0905.
		Assert.Equal( 0.0905f, AudioListener.volume, 3 );
		theManager.SetVolumePosition( 1500 );
		Assert.Equal( 1000, theManager.RefVolumePosition() );
		Assert.Equal( 1f, AudioListener.volume, 5 );
		theManager.SetVolumePosition( -20 );
		Assert.Equal( 0, theManager.RefVolumePosition() );
		Assert.Equal( 0f, AudioListener.volume, 5 );
	}

	[Fact]
	public void TheSavedPositionIsReadBackAndClamped()
	{
		Player.FirstStart();
		AudioVolumeManager theManager = NewManager( 500 );
		theManager.SetVolumePosition( 250 );
		theManager.SavePrefs();
		Assert.Equal( 250, NewManager( 500 ).RefVolumePosition() );
		// Writing 4000 directly bypasses the setter, so the clamp to 1000 happens when the value
		// is read back.
		PlayerPrefs.SetInt( itsKey, 4000 );
		Assert.Equal( 1000, NewManager( 500 ).RefVolumePosition() );
	}
}
