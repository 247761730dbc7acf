/*
 * Extension helpers for Unity transforms, number display and Unix-second conversions. The number
 * formatters either group digits with the current culture's N0 format or shorten values to K, M
 * and B with up to two decimals that are truncated, not rounded. The time helpers count seconds
 * from the Unix epoch in UTC as 32-bit ints.
 */
using UnityEngine;
using System;

public static class ExtraMethods
{
	public static void Reset(this Transform trans)
	{
		trans.localPosition = Vector3.zero;
		trans.localRotation = Quaternion.identity;
		trans.localScale = Vector3.one;
	}
	
	public static string FormatWithComma(this int num)
	{
		// Zero is returned directly; other values use N0, which inserts the culture's group
		// separator, e.g. 1234567 gives 1,234,567 under an en-US culture.
		if(num == 0){
			return "0";
		}else{
			return string.Format("{0:N0}", num);
		}
	}

	public static string FormatWithComma(this long num)
	{
		if(num == 0){
			return "0";
		}else{
			return string.Format("{0:N0}", num);
		}
	}

	public static string FormatWithSimlify(this long num){
		return FormatSimlify(num);
	}
	
	/// <summary>
	/// The int is widened to long, so both overloads share one formatter.
	/// </summary>
	public static string FormatWithSimlify(this int num){
		return FormatSimlify(num);
	}
	
	//    0<=x<1000
	// 1000<=x<1000000
	//1000000<=x<1000000000
	//1000000000<=x
	private static string FormatSimlify(long num){
		string str = string.Empty;
		long remainder = 0;
		// Values under 1000, negatives included, print in full; above that the integer part is
		// kept and the remainder truncated.
		if(num < 1000){
			str = num.ToString();
		}else if(num < 1000000){
			long quotient = num/1000;
			str = quotient.ToString();
			remainder = num%1000;
			if(num < 10000){//四位数
				// Four digits keep two decimals: 1234 gives 1.23 K, 1050 gives 1.05 K with the
				// zero padding holding the hundredths place, and 1000 gives 1 K.
				remainder = remainder/10;
				if(remainder != 0){
					str = str + ".";
					if(remainder < 10){
						str = str + "0" + remainder + " K";
					}else{
						str = str + remainder + " K";
					}
				}else{
					str = str + " K";
				}
			} else if(num < 100000){//五位数
				// Five digits keep one decimal, so 12345 gives 12.3 K; six digits keep none, so
				// 123456 gives 123 K.
				remainder = remainder/100;
				if(remainder != 0){
					str = str + "." + remainder + " K";
				}else{
					str = str + " K";
				}
			} else {//六位数
				str = str + " K";
			}
		}else if(num < 1000000000){
			long quotient = num/1000000;
			str = quotient.ToString();
			remainder = num%1000000;
			if(num < 10000000){//七位数
				// Millions follow the same pattern: 1234567 gives 1.23 M and 12345678 gives 12.3
				// M.
				remainder = remainder/10000;
				if(remainder != 0){
					str = str + ".";
					if(remainder < 10){
						str = str + "0" + remainder + " M";
					}else{
						str = str + remainder + " M";
					}
				}else{
					str = str + " M";
				}
			} else if(num < 100000000){//八位数
				remainder = remainder/100000;
				if(remainder != 0){
					str = str + "." + remainder + " M";
				}else{
					str = str + " M";
				}
			} else {//九位数
				str = str + " M";
			}
		}else {
			// Billions too: 2147483647 gives 2.14 B, and values of 100 B or more keep no decimal.
			str = (num/1000000000).ToString();
			remainder = num%1000000000;
			if(num < 10000000000){
				remainder = remainder/10000000;
				if(remainder != 0){
					str = str + ".";
					if(remainder < 10){
						str = str + "0" + remainder + " B";
					}else{
						str = str + remainder + " B";
					}
				}else{
					str = str + " B";
				}
			} else if(num < 100000000000){
				remainder = remainder/100000000;
				if(remainder != 0){
					str = str + "." + remainder + " B";

				}else{
					str = str + " B";
				}
			} else {
				str = str + " B";
			}
		}
		
		return str;
	}
	
	public static int ToUnixTime(this System.DateTime date){
		DateTime dt = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
		// Convert.ToInt32 rounds the fractional seconds and throws OverflowException once the
		// difference passes the int range.
		return Convert.ToInt32((date - dt).TotalSeconds);
	}
	
	//The DateTime of compensate for negative values in the Date.
	public static int ToShortSeconds(this int date){
		DateTime dt = new DateTime(1970,1,1,0,0,0,DateTimeKind.Utc);
		// DateTime.Today is local midnight, and DateTime subtraction ignores Kind, so local
		// midnight is counted as if it were UTC. The result is relative to that value: today's
		// value plus 3600 returns 3600, and earlier times return negatives.
		int today = Convert.ToInt32((DateTime.Today - dt).TotalSeconds);
		return date - today;
	}
	
	public static DateTime ToDateTime(this int seconds){
		DateTime dt = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
		// The returned DateTime has Kind Utc.
		return dt.AddSeconds(seconds);
	}
	
}
