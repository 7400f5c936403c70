/*
 * Holds the player's saved progress, currency, settings and totals in a form XmlSerializer can
 * write and read. putIntoData copies the values out of the Player singleton before saving,
 * getFromData writes a loaded object back into it, and the two static methods turn an object into
 * XML text and back.
 */
using System;
using System.Xml.Serialization;
using System.IO;
using UnityEngine;
using Random = UnityEngine.Random;

public class PlayerStats{
	/// <summary>
	/// Array sizes used when no save data exists yet.
	/// </summary>
	const int heroCount = 33;
	const int artifactSlotMax = 16;

	Player player;

	public Player.SaveStat[] saveStats;
	public bool[] isUnlockeds;
	public Player.ARTIFACT[] artifacts;
	public int[] artifactLevels;
	public bool[] tutorialPlayeds;
	
	public bool isServiced_106;
	public bool isServiced_108_hero;
	public bool isServiced_108_slot;

	public int dia;
	public int heart;
	public int unlockedSlotByDia;
	public bool isPurchasedUnlimitedHearts;

	public bool isBgmOn;
	public bool isSfxOn;
	public bool isVibrationOn;
	public bool isNotificationOn;

	public int totalSumOfBountyGet_1;
	public int totalSumOfBountyGet_2;
	public int totalSumOfJust;
	public int totalSumOfCounter;
	public int totalSumOfOverkill;
	public int totalSumOfDodgeCombo;
	
	public bool isVideoAdFirstWatched;

	public bool isPassedInduce_1;
	public bool isPassedInduce_2;
	public bool isPassedInduce_3;
	public bool isPassedInduce_4;

	/// <summary>
	/// Allocates the arrays at full size, with 20 stage-clear flags per hero, so a fresh object can
	/// be serialized.
	/// </summary>
	public PlayerStats(){
		saveStats = new Player.SaveStat[heroCount];
		for(int i=0;i<heroCount;i++){
			saveStats[i].stageClears = new bool[20];
		}

		isUnlockeds = new bool[heroCount];
		artifacts = new Player.ARTIFACT[artifactSlotMax];
		artifactLevels = new int[artifactSlotMax];
		tutorialPlayeds = new bool[5];
	}



	/// <summary>
	/// Namespace declarations that XmlSerializer adds to the root element; objectToString removes
	/// this exact text from its output.
	/// </summary>
	static string _string_xmlLink = "xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"";
	static string _string_blank = string.Empty;

	public void putIntoData(){
		player = Player.instance;

		// Arrays are reference types, so these fields share the player's arrays rather than
		// copying them.
		saveStats = player.saveStats;
		isUnlockeds = player.isUnlockeds;
		artifacts = player.artifacts;
		artifactLevels = player.artifactLevels;
		tutorialPlayeds = player.tutorialPlayeds;

		// The three service flags are always written as true, whatever the player holds.
		isServiced_106 = true;
		isServiced_108_hero = true;
		isServiced_108_slot = true;

		dia = player.dia;
		heart = player.heart;
		unlockedSlotByDia = player.unlockedSlotByDia;
		isPurchasedUnlimitedHearts = player.isPurchasedUnlimitedHearts;

		isBgmOn = player.isBgmOn;
		isSfxOn = player.isSfxOn;
		isVibrationOn = player.isVibrationOn;
		isNotificationOn = player.isNotificationOn;

		// The long total is split at one billion so each part fits an int: 3,500,000,123 becomes 3
		// and 500,000,123.
		totalSumOfBountyGet_1 = (int)(player.totalSumOfBountyGet / 1000000000.0);
		totalSumOfBountyGet_2 = (int)(player.totalSumOfBountyGet % 1000000000.0);
		totalSumOfJust = player.totalSumOfJust;
		totalSumOfCounter = player.totalSumOfCounter;
		totalSumOfOverkill = player.totalSumOfOverkill;
		totalSumOfDodgeCombo = player.totalSumOfDodgeCombo;

		isVideoAdFirstWatched = player.isVideoAdFirstWatched;

		isPassedInduce_1 = player.isPassedInduce_1;
		isPassedInduce_2 = player.isPassedInduce_2;
		isPassedInduce_3 = player.isPassedInduce_3;
		isPassedInduce_4 = player.isPassedInduce_4;
	}

	public void getFromData(){
		player = Player.instance;

		player.saveStats = new Player.SaveStat[heroCount];
		for(int i=0;i<heroCount;i++){
			player.saveStats[i].stageClears = new bool[20];
		}

		// The loaded arrays replace the ones just allocated, and the player then shares them with
		// this object.
		player.saveStats = saveStats;
		player.isUnlockeds = isUnlockeds;
		player.artifacts = artifacts;
		player.artifactLevels = artifactLevels;
		player.tutorialPlayeds = tutorialPlayeds;

		player.isServiced_106 = true;
		player.isServiced_108_hero = true;
		player.isServiced_108_slot = true;
		
		player.dia = dia;
		player.heart = heart;
		player.unlockedSlotByDia = unlockedSlotByDia;
		player.isPurchasedUnlimitedHearts = isPurchasedUnlimitedHearts;

		player.isBgmOn = isBgmOn;
		player.isSfxOn = isSfxOn;
		player.isVibrationOn = isVibrationOn;
		player.isNotificationOn = isNotificationOn;
		// Applies the loaded music setting to the sound manager as soon as it is restored.
		SoundManager.instance.toggleBgmOnOff(isBgmOn, true);

		// Charge timers restart from the moment of loading rather than being restored.
		player.lastHeartChargeTime = DateTime.Now;
		player.lastDiaChargeTime = DateTime.Now;
		player.lastAdChargeTime = DateTime.Now;

		// Rebuilds the total from its two parts: 3 * 1,000,000,000 + 500,000,123 = 3,500,000,123.
		player.totalSumOfBountyGet = (long)totalSumOfBountyGet_1 * 1000000000L + totalSumOfBountyGet_2;
		player.totalSumOfJust = totalSumOfJust;
		player.totalSumOfCounter = totalSumOfCounter;
		player.totalSumOfOverkill = totalSumOfOverkill;
		player.totalSumOfDodgeCombo = totalSumOfDodgeCombo;

		player.isVideoAdFirstWatched = isVideoAdFirstWatched;

		player.isPassedInduce_1 = isPassedInduce_1;
		player.isPassedInduce_2 = isPassedInduce_2;
		player.isPassedInduce_3 = isPassedInduce_3;
		player.isPassedInduce_4 = isPassedInduce_4;
	}

	public static PlayerStats stringToObject(string _xmlString){
		XmlSerializer ser = new XmlSerializer(typeof(PlayerStats));
		return (PlayerStats)ser.Deserialize(new StringReader(_xmlString));
	}
	/// <summary>
	/// The object is serialized as a PlayerStats, then the namespace text is replaced with an empty
	/// string.
	/// </summary>
	public static string objectToString(object _stats){
		XmlSerializer ser = new XmlSerializer(typeof(PlayerStats));
		using (StringWriter textWriter = new StringWriter()) {
			ser.Serialize(textWriter, _stats);
			
			return textWriter.ToString ().Replace(_string_xmlLink, _string_blank);
		}
	}
}
