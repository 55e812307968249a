using AXL_Analog;
using Xunit;

// Each test runs the block as the controller does: inputs set, __Init() once, __Process() each cycle.
public class AXL_RTD_4Tests
{
	// A block started with the word 2345, valid field data and the given resolution.
	private static AXL_RTD_4 Started(System.Int16 iResolution)
	{
		AXL_RTD_4 fb = new AXL_RTD_4 { wAnalogIn = 2345, xPnioDataValid = true, iResolution = iResolution };
		fb.__Init();
		return fb;
	}

	[Theory]
	[InlineData(0, 2345f)]
	[InlineData(1, 234.5f)]
	[InlineData(2, 23.45f)]
	public void DividesTheTemperatureWordByTheResolution(System.Int16 iResolution, System.Single rExpected)
	{
		AXL_RTD_4 fb = Started(iResolution);
		fb.__Process();
		Assert.Equal(rExpected, fb.rValue);
		Assert.True(fb.xValid);
		Assert.Equal(0, fb.wStatus);
	}

	[Theory]
	[InlineData(3, 0, true, 2345, 3078)]
	[InlineData(1, 3, true, 2345, 3075)]
	[InlineData(1, 0, false, 2345, 3104)]
	[InlineData(1, 0, true, 32769, 32769)]
	// An unknown resolution is reported before every other fault.
	[InlineData(3, 3, false, 32769, 3078)]
	public void FaultsGiveTheirStatus(System.Int16 iResolution, System.Int16 iSubstitute, System.Boolean xPnioDataValid, System.UInt16 wAnalogIn, System.UInt16 wExpected)
	{
		AXL_RTD_4 fb = Started(iResolution);
		fb.iSubstitute = iSubstitute;
		fb.xPnioDataValid = xPnioDataValid;
		fb.wAnalogIn = wAnalogIn;
		fb.__Process();
		Assert.Equal(wExpected, fb.wStatus);
		Assert.False(fb.xValid);
		Assert.Equal(0f, fb.rValue);
	}

	[Theory]
	[InlineData(1, 234.5f)]
	[InlineData(0, 0f)]
	public void InvalidFieldDataGivesTheSubstitute(System.Int16 iSubstitute, System.Single rExpected)
	{
		AXL_RTD_4 fb = Started(1);
		fb.iSubstitute = iSubstitute;
		fb.__Process();
		Assert.Equal(234.5f, fb.rValue);
		fb.xPnioDataValid = false;
		fb.__Process();
		Assert.Equal(rExpected, fb.rValue);
		Assert.Equal(3104, fb.wStatus);
	}
}
