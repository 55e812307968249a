/*
 * Checks the analog input block from its fields alone: each test starts it with Started, changes
 * inputs, calls __Process and compares rValue, xValid and wStatus with values worked out from the
 * limits and range.
 */
using AXL_Analog;
using Xunit;

// Each test runs the block as the controller does: inputs set, __Init() once, __Process() each cycle.
public class AXL_ANALOG_IN_5Tests
{
	// A block started with limits 0..100, range 1 and valid field data.
	private static AXL_ANALOG_IN_5 Started(System.UInt16 wAnalogIn)
	{
		AXL_ANALOG_IN_5 fb = new AXL_ANALOG_IN_5 { wAnalogIn = wAnalogIn, xPnioDataValid = true, rLimitLow = 0, rLimitHigh = 100, iRange = 1 };
		fb.__Init();
		return fb;
	}

	[Fact]
	public void ScalesTheInputWordBetweenTheLimits()
	{
		// With limits 0..100, the word 15000 must read as 50, so range 1 maps 30000 to rLimitHigh.
		AXL_ANALOG_IN_5 fb = Started(15000);
		fb.__Process();
		Assert.Equal(50f, fb.rValue);
		Assert.True(fb.xValid);
		Assert.Equal(0, fb.wStatus);
	}

	/// <summary>
	/// Bipolar ranges read the word as signed: 50536 is -15000 in 16 bits, and range 2 mapping
	/// -30000..30000 onto 0..100 gives 25.
	/// </summary>
	[Theory]
	[InlineData(1, 30000, 100f)]
	[InlineData(2, 50536, 25f)]
	[InlineData(3, 30000, 100f)]
	[InlineData(4, 10000, 100f)]
	[InlineData(5, 16000, 100f)]
	[InlineData(6, 20000, 100f)]
	[InlineData(7, 5000, 75f)]
	public void EachRangeScalesItsFullScaleAndBipolarRangesTheirSign(System.Int16 iRange, System.UInt16 wAnalogIn, System.Single rExpected)
	{
		AXL_ANALOG_IN_5 fb = Started(wAnalogIn);
		// The range is changed after __Init, so the test expects __Process to use the current
		// value.
		fb.iRange = iRange;
		fb.__Process();
		Assert.Equal(rExpected, fb.rValue);
		Assert.Equal(0, fb.wStatus);
	}

	/// <summary>
	/// Each row breaks one input of Started: range 0, a high limit equal to the low one, substitute
	/// 3, invalid field data, or the word 32769, which comes back unchanged as the status.
	/// </summary>
	[Theory]
	[InlineData(0, 100f, 0, true, 15000, 3073)]
	[InlineData(1, 0f, 0, true, 15000, 3074)]
	[InlineData(1, 100f, 3, true, 15000, 3075)]
	[InlineData(1, 100f, 0, false, 15000, 3104)]
	[InlineData(1, 100f, 0, true, 32769, 32769)]
	// An unknown range is reported before every other fault.
	[InlineData(0, 0f, 3, false, 32769, 3073)]
	public void FaultsGiveTheirStatus(System.Int16 iRange, System.Single rLimitHigh, System.Int16 iSubstitute, System.Boolean xPnioDataValid, System.UInt16 wAnalogIn, System.UInt16 wExpected)
	{
		AXL_ANALOG_IN_5 fb = Started(wAnalogIn);
		fb.iRange = iRange;
		fb.rLimitHigh = rLimitHigh;
		fb.iSubstitute = iSubstitute;
		fb.xPnioDataValid = xPnioDataValid;
		fb.__Process();
		Assert.Equal(wExpected, fb.wStatus);
		Assert.False(fb.xValid);
		Assert.Equal(0f, fb.rValue);
	}

	[Theory]
	[InlineData(1, 60f)]
	[InlineData(2, 10f)]
	[InlineData(0, 0f)]
	public void InvalidFieldDataGivesTheSubstitute(System.Int16 iSubstitute, System.Single rExpected)
	{
		AXL_ANALOG_IN_5 fb = Started(15000);
		fb.rLimitLow = 10;
		fb.rLimitHigh = 110;
		fb.iSubstitute = iSubstitute;
		fb.__Process();
		// Substitute 1 keeps this 60; substitute 2 expects 10, which is the low limit here.
		Assert.Equal(60f, fb.rValue);
		fb.xPnioDataValid = false;
		fb.__Process();
		Assert.Equal(rExpected, fb.rValue);
		Assert.Equal(3104, fb.wStatus);
	}
}
