/*
 * Converts a signed input word to a value by dividing it by a power-of-ten resolution chosen with
 * iResolution. Error picks one code per cycle from the resolution result and its own checks. Code
 * 0 scales, codes 10 and 20 substitute, and other codes leave rValue at 0. rValueLastValid keeps
 * the last scaled value across cycles for iSubstitute 1.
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
public class AXL_RTD_4
{
		#region FB_Interface
		[Input]
		[DataType(DataType.WORD)]
		public System.UInt16 wAnalogIn;
		[Input]
		public System.Boolean xPnioDataValid;
		[Input]
		public System.Int16 iResolution;
		[Input]
		public System.Int16 iSubstitute;
		[Output]
		public System.Single rValue;
		[Output]
		public System.Boolean xValid;
		[Output]
		[DataType(DataType.WORD)]
		public System.UInt16 wStatus;
		#endregion
		#region FB_Variables
		public System.Int16 iErrorStatus;
		public System.Int16 iAnalogIn;
		public System.Single rResolution;
		public System.Single rAnalogIn;
		public System.Single rValueLastValid;
		public System.Single rValueTmp;
		public System.Single rSubValue;
		#endregion
		#region FB_Functions
		[Initialization]
		public void __Init()
		{
		}
		[Execution()]
		public void __Process()
		{
			//Initial Setting
			rValue=0;
			wStatus = 0;
			xValid = false;
            iErrorStatus=0;
			rResolution=10;
			// An unknown resolution falls back to divisor 1 and code 1, which Error returns
			// unchanged.
			switch(iResolution)
			{
				case 0: rResolution=1; 
						break;
                case 1: rResolution=10;
						break;
                case 2: rResolution=100;
						break;
				default: 
						rResolution=1;
						iErrorStatus=1;
						break;
			}

				switch (Error(iErrorStatus))
				{
					case 0:
							rValue=Scaling();
							xValid=true;
							wStatus=0;
							break;
					case 1:
							xValid=false;
							wStatus=3078;
							break;
					case 3:
							xValid=false;
							wStatus=3075;
							break;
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
			// Example: raw 2345 with iResolution 1 is divided by 10 to give 234.5; a word of 65000
			// reads as -536 and gives -53.6.
			rValueTmp=(rAnalogIn/rResolution);
			rValueLastValid=rValueTmp;
			return (rValueTmp);
		}	

		public System.Single Substitute()
		{
			if(iSubstitute==1)
			{
				rSubValue=rValueLastValid;
			}
			else
			{
				rSubValue=0;
			}
			return (rSubValue);
		}

		/// <summary>
		/// The parameter shadows the field, so codes set here reach only the return value, and the
		/// field keeps the resolution result.
		/// </summary>
		public System.Int32 Error(System.Int16 iErrorStatus)
		{
			if(iErrorStatus==0)
			{
				// Values 0 to 2 pass, but Substitute only tests for 1, so choice 2 substitutes 0.
				if((iSubstitute<0) | (iSubstitute>2))
				{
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
