/*
 * Static helpers for building card sprites, formatting and parsing chip amounts, a shared
 * exchange-rate list for pickers, random tracking keys, two fixed colours and time conversions
 * around a fixed UTC+7 offset. setExchangeRateDataArray must run before any exchange-rate getter,
 * and the list getters each hand out a new list.
 */
using System;
using System.Net.Sockets;

using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Hashtable = System.Collections.Hashtable;

using fenrarix.card;

namespace fenrarix.dummy.util {
	public class DummyHelper {
		
		public static GameObject getBackCardObject() {
			Sprite sprite = Resources.Load<Sprite>("SpriteCollectionData/PlayerSlot_CardBack");

			GameObject card = new GameObject("Card");
			SpriteRenderer sr = card.AddComponent<SpriteRenderer> ();
			sr.sprite = sprite;

			return card;
		}
		
		public static GameObject getCardSpriteByValue(int cardValue) {

			// The resource name is the suit name, an underscore and the number: suit 3 with num 12
			// gives "heart_12". A suit outside 1 to 4 leaves the prefix empty, and Resources.Load
			// returns null when no resource matches.
			int num = FENRARIXCard.getNumFromValue (cardValue);
			int suit = FENRARIXCard.getSuitFromValue (cardValue);

			string suitStr = string.Empty;

			switch (suit) {
				case 1 : suitStr = "club"; break;
				case 2 : suitStr = "diamond"; break;
				case 3 : suitStr = "heart"; break;
				case 4 : suitStr = "spade"; break;
			}

			GameObject card = new GameObject("Card");

			Sprite sprite = Resources.Load<Sprite>(suitStr + "_" + num);
			
			SpriteRenderer sr = card.AddComponent<SpriteRenderer> ();
			sr.sprite = sprite;
		
			return card;
		}
		
		public static Hashtable getDataProvider(string label, int data) {
			Hashtable dataProvider = new Hashtable ();
			dataProvider ["label"] = label;
			dataProvider ["data"] = data;
			
			return dataProvider;
		}
		
		public static string getTextMoney(int chip) {
			// n0 groups thousands by the current culture with no decimals, so 1234567 becomes
			// "1,234,567" in an English culture.
			return string.Format ("{0:n0}", chip);
		}
		
		public static string getTextMoney(string chip) {
			return string.Format ("{0:n0}", int.Parse (chip));
		}
		
		public static int getIntMoney(string chip) {
			// Only commas are stripped, so "1,234" gives 1234, while any other separator makes
			// int.Parse throw.
			return int.Parse (chip.Replace (",", string.Empty));
		}
		
		public static bool IsNumeric(string Value) {
			// Digits only, so "-5" and "1,000" both return false.
			System.Text.RegularExpressions.Regex RegularExp = new System.Text.RegularExpressions.Regex("^[0-9]*$");
		    return RegularExp.IsMatch(Value);
	    }
		
		static List<Hashtable> kDataExchangeRate;
		
		public static void setExchangeRateDataArray(List<int> exchangeRates) {
			kDataExchangeRate = new List<Hashtable>();
			
			foreach (int exchangeRate in exchangeRates) {
				string label = getTextMoney (exchangeRate);
				int data = exchangeRate;
				
				kDataExchangeRate.Add (getDataProvider (label, data));
			}
		}
		
		public static List<Hashtable> getExchangeRateDataArray() {
			// Callers can insert into the returned copy without changing the stored list, but the
			// Hashtables inside are shared. Throws while the field is still null.
			return new List<Hashtable>(kDataExchangeRate);
		}

		public static List<Hashtable> getExchangeRateDataProvider() {
			return getExchangeRateDataArray ();
		}
		
		public static List<Hashtable> getFilterExchangeRateDataProvider() {
			List<Hashtable> exchangeRateArray = getExchangeRateDataArray ();
			
			exchangeRateArray.Insert (0, getDataProvider ("ทั้งหมด", 0));
			
			return exchangeRateArray;
		}
		
		public static int getIndexExchangeRate(int exchangeRate) {
			List<Hashtable> exchangeRateArray = getExchangeRateDataArray ();
			
			int index = 0;
			foreach (Hashtable exchangeRateData in exchangeRateArray) {
				if (exchangeRate == (int) exchangeRateData["data"]) {
					return index;
				}
				
				index++;
			}
			
			// A rate not in the list also returns 0, the same index as a match in first place.
			return 0;
		}
		
		public static string genShareTrackingGenerateKey() {
			// hh is a 12-hour field, so the key is 20 random characters plus 14 digits of local
			// time, 34 characters in all.
			string dateTimeStr = System.DateTime.Now.ToString ("MMddyyyyhhmmss");
			string keyStr = RandomString (20) + dateTimeStr;
			
			return keyStr;
		}
		
		static string RandomString(int length)
		{
		    const string chars = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";
		    string returnStr = string.Empty;
		    for (int i = 0; i < length; i++)
				returnStr += chars[UnityEngine.Random.Range(0, chars.Length)];
			
			return returnStr;
		}
		
		public static Color getPositiveColor() {
    	   return new Color(4f/255f, 105f/255f, 55f/255f, 1f);
	    }
	
		public static Color getNegativeColor() {
    	   return new Color(193f/255f, 40f/255f, 45f/255f, 1f);
	    }
		
		public static int getUnixTimeStampFromCurrenTime() {
			//convert from GMT to GMT +7	
			DateTime now = DateTime.UtcNow;
			
			// Create a time span of seven hours.
			TimeSpan time = new TimeSpan(7, 0, 0);
			
			// Add the span to the current time.
			DateTime result = now + time;
			
			DateTime epoch = new DateTime(1970, 1, 1);
			// The epoch has no kind, so this counts seconds up to the UTC+7 wall-clock time; at
			// the epoch itself in UTC it gives 25200.
			int unixTime = (int)(result.Subtract(epoch)).TotalSeconds;
			
			return unixTime;
		}
		
		public static DateTime getDateTimeFromCurrentTime() {
			//convert from GMT to GMT +7	
			DateTime now = DateTime.UtcNow;
			
			// Create a time span of seven hours.
			TimeSpan time = new TimeSpan(7, 0, 0);
			
			// Add the span to the current time.
			DateTime result = now + time;
			
			return result;
		}

		public static string getTimeFromTimeStamp(int seconds){
			
			// Undoes the UTC+7 shift, then converts to device time: 25200 seconds lands on 00:00
			// UTC and prints 07:00:00 on a UTC+7 device.
			DateTime converted = new DateTime(1970,1, 1, 0,0,0,0, System.DateTimeKind.Utc);
			converted = converted.AddHours(-7);
			converted = converted.AddSeconds(seconds).ToLocalTime();
			return converted.ToString("HH:mm:ss");
		}
	}
}
