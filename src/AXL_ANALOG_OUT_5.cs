/*
 * Turns an engineering value into a signed output count and its word form. __Process picks the
 * count range, and whether it is bipolar, from iRange, and Error then returns the first failing
 * check. A value inside the limits goes through Scaling, and a value outside them is pinned to the
 * range's end count. Range, limit, data-valid and raw-input faults call Substitute, while an
 * invalid substitution choice or a value beyond INT range gives zero. Scaling saves each word in
 * wAnalogOutLastValid, which persists across cycles for iSubstitute 1.
 */
using System;
using resources=Iec61131.Engineering.Prototypes.Resources;
using Iec61131.Engineering.Prototypes.Common;
using Iec61131.Engineering.Prototypes.Errors;
using Iec61131.Engineering.Prototypes.Methods;
using Iec61131.Engineering.Prototypes.Types;
using Iec61131.Engineering.Prototypes.Variables;
namespace AXL_Analog
{ 
[FunctionBlock]		
public class AXL_ANALOG_OUT_5
{
		#region FB_Interface
		[Input]
		public System.Single rValue;
		[Input]
		public System.Single rLimitLow;
		[Input]
		public System.Single rLimitHigh;
		[Input]
		public System.Int16 iRange;
		[Input]
		public System.Int16 iSubstitute;
		[Input]
		[DataType(DataType.WORD)]
		public System.UInt16 wAnalogIn;
		[Input]
		public System.Boolean xPnioDataValid;		
		[Output]
		[DataType(DataType.WORD)]
		public System.UInt16 wAnalogOut;
		[Output]
		[DataType(DataType.INT)]
		public System.Int16 iAnalogOut;
		[Output]
		[DataType(DataType.BOOL)]
		public System.Boolean xValid;
		[Output]
		[DataType(DataType.WORD)]
		public System.UInt16 wStatus;
		#endregion
		#region FB_Variables
		public System.Int16 iAnalogOutTemp;
		public System.Int16 iAnalogIn;
		public System.Int16 iErrorStatus;
		public System.Int16 iMinValue;
		public System.Int16 iMaxValue;
		public System.UInt16 wNormValue;
		public System.UInt16 wAnalogOutLastValid;
		public System.UInt16 wSubValue;
		public System.Single rRange;
		public System.Single rMaxValue;
		public System.Single rMinValue;
		public System.Single rAnalogOutTemp;
		/// <summary>
		/// Set for ranges whose counts run from -rRange to rRange; Scaling picks its formula from
		/// it.
		/// </summary>
		public System.Boolean xRangeNeg;
		#endregion
		#region FB_Functions
		[Initialization]
		public void __Init()
		{
		}	

		[Execution()]
		public void __Process()
		{
			//Initial
			wAnalogOut=0;
			iAnalogOutTemp=0;
			wStatus = 0;
            xValid = false;
            iErrorStatus = 0;
            rRange = 0;
            rMaxValue = 1;
            rMinValue = 0;
            switch (iRange)
			{ 
                 case 1: rRange=30000;
						  iMaxValue=30000;
						  iMinValue=0;
						  xRangeNeg=false;
						  break;
                 case 2: rRange=30000;
						  iMaxValue=30000;
						  iMinValue=-30000;
						  xRangeNeg=true;
						break;
                 case 3: rRange=30000;
						  iMaxValue=30000;
						  iMinValue=0;
						  xRangeNeg=false;
						break;
                 case 4: rRange=16000;
						  iMaxValue=16000;
						  iMinValue=0;
						  xRangeNeg=false;
						break;
                 case 5: rRange=10000;
						  iMaxValue=10000;
						  iMinValue=0;
						  xRangeNeg=false;
						break;
                 case 6: rRange=20000;
						  iMaxValue=20000;
						  iMinValue=0;
						  xRangeNeg=false;
						break;
                 case 7: rRange=10000;
						  iMaxValue=10000;
						  iMinValue=-10000;
						  xRangeNeg=true;
						break;
                // The default leaves xRangeNeg as it was, but code 1 keeps Scaling from running.
                default: 
						 rRange=30000;
						 iMaxValue=30000;
						 iMinValue=0;
						 iErrorStatus=1;
						break;
				}	
				switch (Error())
				{
					case 0:
							Scaling();
							xValid=true;
							wStatus=0;
							break;
					case 1:
							Substitute();
							xValid=false;
							wStatus=3073;
							break;
					case 2:
							Substitute();
							xValid=false;
							wStatus=3074;
							break;
					// An invalid substitution choice gives zero outputs instead of calling
					// Substitute.
					case 3:
							wAnalogOut=0;
							iAnalogOut=0;
							xValid=false;
							wStatus=3075;	
							break;
					// The value is pinned to the range's lowest count; the word cast stores -30000
					// as 35536.
					case 4:
							wAnalogOut=(System.UInt16)iMinValue;
							iAnalogOut=iMinValue;
							xValid=false;
							wStatus=3076;
							break;
					case 5:
							wAnalogOut=(System.UInt16)iMaxValue;
							iAnalogOut=iMaxValue;
							xValid=false;
							wStatus=3077;
							break;
					case 10:
							Substitute();
							xValid=false;
							wStatus=wAnalogIn;	
							break;
					case 20:
							Substitute();
							xValid=false;
							wStatus = 3104;						
							break;
					case 30:
							wAnalogOut = 0;
							iAnalogOut = 0;
							xValid=false;
							wStatus = 3120;						
							break;
					default:
							xValid=false;
							wStatus=3225;
							iErrorStatus=99;
							break;
			}
		}
		public void Scaling()
		{
			if(xRangeNeg)
			{
				// Bipolar example: limits -10 and 10 with iRange 7 and value 5 give
				// 10000*(10-0)/20 = 5000, and the midpoint of the limits maps to 0.
				rAnalogOutTemp=(rRange*(rValue + rValue-rLimitHigh-rLimitLow)/(rLimitHigh-rLimitLow));
			}
			else if(!xRangeNeg)
			{
				// Unipolar example: limits 0 and 100 with iRange 1 and value 25 give 30000*25/100
				// = 7500.
				rAnalogOutTemp=(rRange*(rValue-rLimitLow)/(rLimitHigh-rLimitLow));
			}
			// Convert.ToInt16 rounds to the nearest integer, ties to even, and throws
			// OverflowException outside -32768..32767. Error's limit checks have already kept the
			// value within ±rRange. The word cast keeps negative counts in two's-complement form.
			wAnalogOut=(System.UInt16)Convert.ToInt16(rAnalogOutTemp);
			iAnalogOut=(System.Int16)wAnalogOut;
			wAnalogOutLastValid=wAnalogOut;
		}	

		public void Substitute()
		{
			if(iSubstitute==1)
			{
				wAnalogOut=wAnalogOutLastValid;
				iAnalogOut=(Int16)wAnalogOutLastValid;
			}
			else
			{
				wAnalogOut=0;
				iAnalogOut=0;
			}
		}

		public System.Int32 Error()
		{
			// The limit checks come before the data-valid check, so an out-of-limit value reports
			// 4 or 5 even when data is invalid.
			if(iErrorStatus==0)
			{
				if(rLimitHigh<=rLimitLow)
				{
					iErrorStatus=2;
				}
				else if((iSubstitute<0)| (iSubstitute>1))
				{
					iSubstitute=0;
					iErrorStatus=3;
				}
				else if (rValue<rLimitLow)
				{
					iErrorStatus=4;
				}
				else if(rValue>rLimitHigh)
				{
					iErrorStatus=5;
				}
				else if(!xPnioDataValid)
				{
					iErrorStatus=20;
				}
				else if(xPnioDataValid & ((iAnalogIn=(System.Int16)wAnalogIn)<-32512))
				{
					iErrorStatus=10;
				}
				else if(rValue<-32768 | rValue>32767)
				{
					iErrorStatus = 30;
				}
			}
			return(iErrorStatus);
		}
		#endregion
}
}
