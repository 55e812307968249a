/*
 * Turns a signed analog input word into an engineering value each cycle. __Process first maps
 * iRange to a count divisor and a normalised span. It then calls Error, whose first failing check
 * picks one code. Code 0 runs Scaling, codes 10 and 20 run Substitute, and the other codes leave
 * rValue at 0, with each code also setting xValid and wStatus. Scaling saves each result in
 * rValueLastValid, which persists across cycles for iSubstitute 1.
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
public class AXL_ANALOG_IN_5
{
		#region FB_Interface
		[Input]
		[DataType(DataType.WORD)]
		public System.UInt16 wAnalogIn;
		[Input]
		public System.Boolean xPnioDataValid;
		[Input]
		public System.Single rLimitLow;
		[Input]
		public System.Single rLimitHigh;
		[Input]
		public System.Int16 iRange;
		[Input]
		public System.Int16 iSubstitute;
		[Output]
		[DataType(DataType.REAL)]
		public System.Single rValue;
		[Output]
		[DataType(DataType.BOOL)]
		public System.Boolean xValid;
		[Output]
		[DataType(DataType.WORD)]
		public System.UInt16 wStatus;		
		#endregion
		#region FB_Variables
		/// <summary>
		/// rRange is the raw count that equals normalised 1; rMinValue and rMaxValue bound the
		/// normalised span that is stretched onto rLimitLow..rLimitHigh.
		/// </summary>
		public System.Single rRange;
		public System.Single rNormValue;
		public System.Single rMaxValue;
		public System.Single rMinValue;
		public System.Int16 iAnalogIn;
		public System.Int16 iErrorStatus;
		public System.Single rAnalogIn;
		public System.Single rAnalogInTemp;
		public System.Single rSubValue;
		/// <summary>
		/// __Process never resets this, so substitution choice 1 returns the last good reading from
		/// an earlier cycle.
		/// </summary>
		public System.Single rValueLastValid;
		public System.UInt16 wLimit;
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
			wStatus = 0;
            xValid = false;
			rValue = 0;
            iErrorStatus = 0;
            rRange = 0;
            rMaxValue = 1;
            rMinValue = 0;
            // An unknown range still sets usable defaults but marks code 1, so Error skips its
            // other checks.
            switch (iRange)
		{ 
				case 1: rRange=30000;rMaxValue=1;rMinValue=0;
						break;
                case 2: rRange=30000;rMaxValue=1;rMinValue=-1;
						break;
				case 3: rRange=30000;rMaxValue=1;rMinValue=0;
						break;
                case 4: rRange=10000;rMaxValue=1;rMinValue=0;
						break;
                case 5: rRange=16000;rMaxValue=1;rMinValue=0;
						break;
                case 6: rRange=20000;rMaxValue=1;rMinValue=0;
						break;
                case 7: rRange=10000;rMaxValue=1;rMinValue=-1;
						break;
                default: 
						rRange=30000;rMaxValue=1;rMinValue=0;
						iErrorStatus=1;
						break;
		}	
				switch (Error())
				{
					case 0:
							rValue=Scaling();
							xValid=true;
							wStatus=0;
							break;
					case 1:
							xValid=false;
							wStatus=3073;
							break;
					case 2:
							xValid=false;
							wStatus=3074;
							break;
					case 3:
							xValid=false;
							wStatus=3075;
							break;
					// For a raw word below -32512, the word itself is passed out as wStatus.
					case 10:
							rValue=Substitute();
							xValid=false;
							wStatus=wAnalogIn;
							break;
					case 20:
							rValue=Substitute();
							xValid=false;
							wStatus=3104;
							break;
					default:
							xValid=false;
							wStatus=3225;
							iErrorStatus=99;
							break;
				}	
		}

		public System.Single Scaling()
		{
			iAnalogIn=WordToInt(wAnalogIn);
			rAnalogIn=Convert.ToSingle(iAnalogIn);
			rAnalogInTemp=(rAnalogIn/rRange);
			// Example: iRange 2 with raw 15000 gives 0.5, and (0.5+1)/(1+1) = 0.75 of the span, so
			// limits 0 and 100 give 75.
			rNormValue =((rAnalogInTemp)-(rMinValue))/((rMaxValue)-(rMinValue))*((rLimitHigh)-(rLimitLow))+(rLimitLow);
			rValueLastValid=rNormValue;
			return (rNormValue);
		}	

		public System.Single Substitute()
		{
			if(iSubstitute==1)
			{
				rSubValue=rValueLastValid;
			}
			else if(iSubstitute==2)
			{
				rSubValue=rLimitLow;
			}
			else
			{
				rSubValue=0;
			}
			return (rSubValue);
		}

		public System.Int32 Error()
		{
			// Checks stop at the first match, so a limit fault hides a substitution or data fault.
			if(iErrorStatus==0)
			{
				if(rLimitHigh<=rLimitLow)
				{
					iErrorStatus=2;
				}
				else if((iSubstitute<0) | (iSubstitute>2))
				{
					// The bad selection is overwritten with 0, so the field holds a valid choice
					// afterward.
					iSubstitute=0;
					iErrorStatus=3;
				}
				else if(!xPnioDataValid)
				{
					iErrorStatus=20;
				}
				else if(xPnioDataValid & (WordToInt(wAnalogIn)<-32512))
				{
					iErrorStatus=10;
				}
			}
			return(iErrorStatus);
		}

		public System.Int16 WordToInt(System.UInt16 wIn)
		{
			// The cast to Int16 reads words above 32767 as negative two's-complement counts.
			return (System.Int16)wIn;
		}
		#endregion
}
}
