/*
 * Checks the analog output block: each test sets rValue and other inputs, calls __Process and
 * compares the signed iAnalogOut, the word wAnalogOut holding the same 16 bits, xValid and
 * wStatus.
 */
using AXL_Analog;
using Xunit;

// Each test runs the block as the controller does: inputs set, __Init() once, __Process() each cycle.
public class AXL_ANALOG_OUT_5Tests
{
	// A block started with limits 0..100, range 1 and valid field data.
	private static AXL_ANALOG_OUT_5 Started(System.Single rValue)
	{
		AXL_ANALOG_OUT_5 fb = new AXL_ANALOG_OUT_5 { rValue = rValue, rLimitLow = 0, rLimitHigh = 100, iRange = 1, xPnioDataValid = true };
		fb.__Init();
		return fb;
	}

	[Fact]
	public void ScalesTheSetValueToTheOutputWord()
	{
		AXL_ANALOG_OUT_5 fb = Started(75);
		fb.__Process();
		// 75 of the limits 0..100 is 75 percent of the full scale 30000.
		Assert.Equal(22500, fb.wAnalogOut);
		Assert.Equal(22500, fb.iAnalogOut);
		Assert.True(fb.xValid);
		Assert.Equal(0, fb.wStatus);
	}

	/// <summary>
	/// Unipolar ranges 3, 4, 5 and 6 have full scales of 30000, 16000, 10000 and 20000, so 75 gives
	/// 22500, 12000, 7500 and 15000; bipolar ranges 2 and 7 span -30000..30000 and -10000..10000,
	/// so 75 gives 15000 and 25 gives -5000.
	/// </summary>
	[Theory]
	[InlineData(2, 75f, 15000)]
	[InlineData(3, 75f, 22500)]
	[InlineData(4, 75f, 12000)]
	[InlineData(5, 75f, 7500)]
	[InlineData(6, 75f, 15000)]
	[InlineData(7, 25f, -5000)]
	public void EachRangeScalesToItsFullScaleAndBipolarRangesAroundTheMidpoint(System.Int16 iRange, System.Single rValue, System.Int16 iExpected)
	{
		AXL_ANALOG_OUT_5 fb = Started(rValue);
		fb.iRange = iRange;
		fb.__Process();
		Assert.Equal(iExpected, fb.iAnalogOut);
		// The cast keeps the 16 bits, so an expected -5000 appears in wAnalogOut as 60536.
		Assert.Equal((System.UInt16)iExpected, fb.wAnalogOut);
		Assert.Equal(0, fb.wStatus);
	}

	/// <summary>
	/// A value below or above the limits gets its own status and the nearest end of the range,
	/// -30000 or 30000; every other fault row expects an output of 0.
	/// </summary>
	[Theory]
	[InlineData(0, 100f, 50f, 0, true, 0, 3073, 0)]
	[InlineData(1, 0f, 50f, 0, true, 0, 3074, 0)]
	[InlineData(1, 100f, 50f, 2, true, 0, 3075, 0)]
	[InlineData(2, 100f, -1f, 0, true, 0, 3076, -30000)]
	[InlineData(1, 100f, 101f, 0, true, 0, 3077, 30000)]
	[InlineData(1, 100f, 50f, 0, false, 0, 3104, 0)]
	[InlineData(1, 100f, 50f, 0, true, 32769, 32769, 0)]
	[InlineData(1, 100000f, 40000f, 0, true, 0, 3120, 0)]
	// An unknown range is reported before every other fault.
	[InlineData(0, 0f, 101f, 2, false, 32769, 3073, 0)]
	public void FaultsGiveTheirStatusAndOutput(System.Int16 iRange, System.Single rLimitHigh, System.Single rValue, System.Int16 iSubstitute, System.Boolean xPnioDataValid, System.UInt16 wAnalogIn, System.UInt16 wExpected, System.Int16 iExpected)
	{
		AXL_ANALOG_OUT_5 fb = Started(rValue);
		fb.iRange = iRange;
		fb.rLimitHigh = rLimitHigh;
		fb.iSubstitute = iSubstitute;
		fb.xPnioDataValid = xPnioDataValid;
		fb.wAnalogIn = wAnalogIn;
		fb.__Process();
		Assert.Equal(wExpected, fb.wStatus);
		Assert.Equal(iExpected, fb.iAnalogOut);
		Assert.Equal((System.UInt16)iExpected, fb.wAnalogOut);
		Assert.False(fb.xValid);
	}

	[Theory]
	[InlineData(1, 22500)]
	[InlineData(0, 0)]
	public void InvalidFieldDataGivesTheSubstitute(System.Int16 iSubstitute, System.Int16 iExpected)
	{
		AXL_ANALOG_OUT_5 fb = Started(75);
		fb.iSubstitute = iSubstitute;
		fb.__Process();
		Assert.Equal(22500, fb.iAnalogOut);
		fb.xPnioDataValid = false;
		fb.__Process();
		// Substitute 1 holds the 22500 of the cycle before; substitute 0 drives 0.
		Assert.Equal(iExpected, fb.iAnalogOut);
		Assert.Equal((System.UInt16)iExpected, fb.wAnalogOut);
		Assert.Equal(3104, fb.wStatus);
	}
}
