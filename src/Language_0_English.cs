/*
 * Holds the English text table as one static array of 319 strings, indices 0 to 318, grouped into
 * sections whose starting indices are marked inline. Entries are looked up by position, so an
 * index names the same text in every table that parallels this one. Inserting or removing a line
 * shifts every later index. Many entries are fragments with leading or trailing spaces and
 * newlines, and are meant to be joined with numbers or other strings.
 */
using UnityEngine;

/// <summary>
/// Entries 16 to 21 and 228 to 236 are pieces such as " with\n" or " instead of ", and their spaces
/// and line breaks become part of any text built from them. Entries 314, 315 and 317 hold the
/// literal token {1}. If filled through string.Format, that token takes the second argument, so the
/// call has to pass at least two or a FormatException is thrown. The unlabeled Game block runs from
/// 26 to 30.
/// </summary>
public class Language_0_English {

    /// <summary>
    /// Nothing is set here. The strings field is static, so it is read through the class and an
    /// instance adds nothing.
    /// </summary>
    public Language_0_English()
    {

    }
    /// <summary>
    /// Hero data uses two parallel blocks of 16 in the same order: hints at 31 to 46, and names at
    /// 48 to 63 after "Blocked" at 47. For hero k, the hint is at 31 + k and the name at 48 + k, so
    /// the Novice is at 31 and 48 and the Assassin at 46 and 63. Artifact names (64 to 89) and
    /// descriptions (90 to 115) hold 26 entries each. Identical texts such as "Cancel" at 297, 300,
    /// 303, 311 and 313 sit at separate indices, so editing one leaves the others unchanged.
    /// </summary>
    public static string[] strings =
    {
        /*    Introductions    */         // 0
        "Once upon a time, in a peaceful kingdom, there was a great wizard who had mysterious powers. She protected the kingdom with her 12 apostles.",
        "One day, the king suddenly passed away and the people have grieved in great sorrow. A few days later, the great wizard and her apostles disappeared from the kingdom, leaving the land without a protector. Hordes of bloodthirsty monsters came, lead by an evil demonlord, and raided the helpless people.",
        "In the chaos and despair, a legend began to circulate: \"some day, a hero who posses the artifacts of the great wizard will arise, slay the demonlord, and return peace to the kingdom.\"",
        "The people held on to the legend, praying it come true. And so they wait even now for the legendary hero to save them all.",
        
        /*    Skill Names    */        // 4
        "Heal",
        "Healing Aura",
        "Power Strike",
        "Lightning",
        "Bleed",
        "Poison",
        "Reflect",
        "Stun",
        "Block",
        "Shield",
        "Protection",
        "Shackle",
            
        /*    Heroes    */        // 16
        " skill : ",
        "\n level : ",
        " - last stage : ",
        "\n\n Clear stage ",
        " with\n",
        "\n to unlock this hero.",
        "Increase damage : ",
        "Increase survivability : ",
        "Increase critical hit chance : ",
        "Increase health recovery bonus after each battle : ",
        
        /*    Game    */        
        " NEED MORE CREDIT",
        "CREDIT",
        "VICTORY!",
        "GAME OVER",
        " credit earned.",
        
        /*    Hero Hints    */        // 31
        "Argh! The Demonlord fell to the ground screaming terribly in agony, and there stood the Novice.\n\nBut he was no longer a novice. The battles against countless enemies had made him a strong warrior, the legendary hero.",
        "Argh! The Demonlord fell to the ground screaming terribly in agony, and there stood the Warrior.\n\nSeeking even stronger enemy, he remained on the battlefield and continued fighting. No one had heard about him anymore.",
        "The Demonlord had fallen and his monsters were scattered. The Soldier was the only one who was standing in the middle of the battlefield.\n\nFor being the bravest soldier leading the battle in the frontlines, he was entitled as the greatest military commander of the kingdom. He continued leading his army until his death, and led countless battles to victory.",
        "The hero's axe pierced the heart of the demon, silencing it forever. \"Is that bastard finally dead?\" The Barbarian asked between breaths.\n\nHe had come to this far away land to fight this monsterous enemy but now that it was over, he was unsatisfied. He needed an even stronger enemy, an even stronger opponent to test his strength against, and so the Barbarian left with the Hunter for another journey.",
        "The Demonlord had fallen and his monsters were scattered. The Monk was the only one who was standing in the middle of the battlefield.\n\nPeople praised him for saving the kingdom with no weapon. The Monk remained in the kingdom teaching how to fight to his disciples for the future invasion.",
        "The hero's fist pierced the heart of the demon, silencing it forever. \"Is he finally dead?\" The Fighter asked between breaths.\n\nHe had joined the battle to test his strength, but with no more enemy to test his fists against, he left for another journey for training.",
        "Argh! The Demonlord fell to the ground screaming terribly in agony, and there stood the Sorcerer.\n\nThe intelligence he gained after countless battles against demons led him close to the Great Wizard's wisdom. The Sorcerer continued his fights seeking the truth behind the Great Wizard.",
        "The Demonlord had fallen and his monsters were scattered. The Priest was the only one who was standing in the middle of the battlefield.\n\nPeople praised him for saving the kingdom with his sacred powers. The Priest remained in the kingdom helping poeple to rebuild the kingdom.",
        "Argh! The Demonlord fell to the ground screaming terribly in agony, and there stood the Warlock.\n\nHis black magic destroyed the evil hordes saving thausands of lives, but people still feared the dark power. The Warlock disappeard from the kingdom and never came back.",
        "The Demonlord had fallen and his monsters were scattered. The Alchemist was the only one who was standing in the middle of the battlefield.\n\nShe had realized the mysteries of the world that was hidden behind the shadow of the evil Demonlord. With her great wisdom and knowledge, she contributed greatly to the world for her entire life.",
        "The hero's spell pierced the heart of the demon, silencing it forever. \"Is he finally dead?\" The Wizard asked between breaths.\n\nThe battle against the Demonlord led her to the truth of the Great Wizard, and she disappeard with her apostles as the Great Wizard did in the past.",
        "Argh! The Demonlord fell to the ground screaming terribly in agony, and there stood the Archer.\n\nShe had become master at her skills after a long fight, but she wans't satisfied enough. For perfecting her skills, she left the kingdom for another battle.",
        "Argh! The Demonlord fell to the ground screaming terribly in agony, and there stood the Hunter.\n\nShe had become more bloodthirty then ever after the countless battles she had been through. She needed an even stronger enemy, an even stronger opponent to test her strength against, and so the Hunter left with the Barbarian for another journey.",
        "The Demonlord had fallen and his monsters were scattered. The Ranger was the only one who was standing in the middle of the battlefield.\n\nShe was entitled the greatest leader of the rangers for protecting the kingdom and the people. With her royal followers, she went on hunting the remaining monsters.",
        "Argh! The Demonlord fell to the ground screaming terribly in agony, and there stood the Sniper.\n\nNo one had seen her after the great battle. There was only a rumor that she became an assassin.",
        "The hero's dagger pierced the heart of the demon, silencing it forever. The Assassin stood in front of the fallen demonlord.\n\nThe legend says that she was the strongest among all heroes, but no one had seen her face nor her name.",
        
        /*    Names    */        // 47
        "Blocked",
        "Novice",
        "Warrior",
        "Soldier",
        "Barbarian",
        "Monk",
        "Martial Artist",
        "Sorcerer",
        "Priest",
        "Warlock",
        "Alchemist",
        "Wizard",
        "Archer",
        "Hunter",
        "Ranger",
        "Sniper",
        "Assassin",
        
        "Sword of the Apostle",
        "Guntlet of the Apostle",
        "Breastplate of the Apostle",
        "Helm of the Apostle",
        "Boots of the Apostle",
        
        "Sword of the Great Wizard",
        "Guntlet of the Great Wizard",
        "Breastplate of the Great Wizard",
        "Helmof the Great Wizard",
        "Boots of the Great Wizard",
        
        "Giant's Heart",
        "Amulet of Recovery",
        "Amulet of Regeneration",
        "Steel Breaker",
        "Bag of Greed",
        "Chest of Greed",
        
        "Chimaera's Tooth",
        "Chimaera's Horn",
        "Chimaera's Claw",
        "Dragon's Tooth",
        "Dragon's Horn",
        "Dragon's Claw",
        "Ring of Holiness",
        "Ring of Blade",
        "Ring of Time",
        "Mysterious Clock",
        
        /*      Artifact Descriptions      */
        "Increases damage against regular mosnters.",
        "Increases chance to deal critical damage against regular monsters.",
        "Reduces damage from regular monsters.",
        "Increases chance to counterattack against regular monsters.",
        "Increases chance to dodge attacks from regular monsters.",
        "Increases damage against boss mosnters.",
        "Increases chance to deal critical damage against boss monsters.",
        "Reduces damage from boss monsters.",
        "Increases chance to counterattack against boss monsters.",
        "Increases chance to dodge attacks from boss monsters.",
        "Increases health.",
        "Increases health recovery bonus after each battle.",
        "Regenerates more health over time.",
        "Ignores enemy's damage reduction.",
        "Increases the amount of credits that drops from regular monsters.",
        "Increases the amount of credits that drops from boss monsters.",
        "Regenerates health when attacking regular monsters.",
        "Reflects some of the damage dealt by regular monsters.",
        "Deals damage over time against regular monsters.",
        "Regenerates health when attacking boss monsters.",
        "Reflects some of the damage dealt by boss monsters.",
        "Deals damage over time against boss monsters.",
        "Regenerates extra health when using skills.",
        "Deals extra damage when using skills.",
        "Extends the duration of skill effects.",
        "Reduces skill cooldowns.",
        
        /*    Enemy Names    */  // 116
        "Beast Flower",
        "Mutant Turtle",
        "Ent",
        "Beholder",
        "Golem",
        "Giant",
        "Werewolf",
        "Dryad",
        "Scolpionman",
        "Lizardman",
        "Yeti",
        "Minotaurs",
        "Tressym",
        "Wyvern",
        "Owlbear",
        "Griffin",
        "Chimaera",
        "Dragon",
        "Zombie",
        "Skeleton",
        "Hellhound",
        "DeathKnight",
        "Wrath",
        "Demonlord",
        
        /*    Main menu    */
        "Skip",
        "Timing Hero",
        "- Touch to start -",
        "Hero Select",
        "Artifacts",
        "Select",
        "Back",
        "Artifacts List",
        "\n\nLevel : ",
        "Defeat boss monsters with various heroes to get new artifacts.",
        "Upgrade",
        "Damage",
        "Health",
        "Critical Hit Chance",
        "Health Regeneration",
        
        /*       Game      */ // 155
        "Battle!",
        "Stage ",
        "Upgrade",
        "Pause",
        "Continue",
        "Stage ",
        " Clear!",
        "New Hero Unlocked!",
        "Artifact Slot Unlocked!",
        "Select an Artifact",
        "Oops! Not Enough Slots…",
        "Select One to Discard",
        "New Artifact Unlocked",
        "Artifact Upgraded",
        "Artifact Slot Maxed Out!",
        "1 More Boss Monster to Defeat to Unlock Next Slot.",
        " More Bosses Monsters to Defeat to Unlock Next Slot.",
        
        /*    Hit Chance    */ // 172
        "V I C T O R Y",
        "O V E R K I L L!",
        "COUNTERATTACK NOW!",
        "R A G E !!!",
        
        /*    Commons    */ // 176
        " Cr",
        "credit : ",
        
        /*    Tutorials    */ // 178
        "- Tutorial -",
        "Tap the sword button to attack.",
        "Tap up/down/left buttons to dodge.",
        "Swipe the screen rapidly to counter attack.",
        "Tap the icon below to use skills.",
        "Careful!\nBoss monsters can hit multiple times at once.",
        
        /*    Facebook Sharing    */ // 184
        "Share Your Victory!",
        "Congratulations. You've defeated the boss monster. Why don't you brag about it to your friends?\n\n(rewards : ",
        " Cr)",
        "Share on\nFacebook",
        "Share on\nTwitter",
        "No",
        "Share Your Victory on Facebook!",
        "Share",
        "Not Now",
        "- Posting Result -",
        "Login failed.",
        "Cancelled.",
        "Posting Successful.",
        "Posting Failed.",
        "Request Proceeded.",
        "- Please Wait… -",
        "Skip",
        "I just won the battle against the boss monster! 8-BIT RETRO RPG with thrilling controls! [Timing Hero] ",
        "Brag about what you've just got to friends on Facebook!",
        "Friends, I've just got ",
        " Gems in [Timing Hero] - the 8-BIT RETRO RPG with thrilling controls! ",
        
        /*    Feedbacks    */ // 205
        "What do you think of our game?",
        "Thank you for your time for playing our game! We want to know if you are having fun or not. \n\n(rewards : ",
        " Cr)",
        "It's fun!",
        "It's boring...",
        "Please Rate Our Game",
        "We appriciate all your time and consideration. Your rating will be invaluable to us.",
        "Rate",
        "Later",
        
        /*    Invitations    */ // 214
        "You Can Be Stronger!",
        "Do not give up! You could have won if you were a bit stronger! If you are having a hard time, why don’t you buy some Gems and become even much stronger?",
        "Buy",
        "No",
        "Introduce To Friends",
        "Are you enjoying our game? If so, Are you enjoying fun? If so, introduce the game to 2 of your friends in 3 days and get some free stuff!\n\n(rewards : ",
        "Cr)",
        "Yes",
        "No",
        
        /*    Store    */
        "Purchase Successful",
        "Share with friends and get 10% bonus Gems!",
        "Share on\nFacebook",
        "Later",
        "You Need More Credits",  
        "Pay ♦ ", 		// 228	
        " instead of ",
        " Credits.",
        "You Need an Heart",// 231
        " instead of ♥ 1.",
        "You Need More Slots", // 233
        " to get an additional slot.",
        "Unlock a Hero", //235
        " to unlock a new hero.",
        "Yes",
        "Later",
        "Not Enough Gems",   // 239
        "Mysterious Shop",
        "Pile of Gems",
        "Bag of Gems",
        "Sack of Gems",
        "Box of Gems",
        "Chest of Gems",
        "Vault of Gems",
        "Pile of Credits",
        "Bag of Credits",
        "Chest of Credits",
        "Pile of Hearts",
        "Bag of Hearts",
        "Chest of Hearts",
        "Close",
        "- Purchasing Gems will remove Ads. -",
        "Bonus",   // 255
        "Unlimited",
        
        /* Locked hero description*/
        "\n\n This hero can only be unlocked\n with ♦.",   // 257
        
        /* Hero selection Screen */
        "Unlock", //258
        
        /* Free bonus Screen */
        "FREE BONUS", //259
        "Watch a short commercial, and get some free Credits! You get the Credits when you clear the stage.\n(There is also a surprise gift!)", //260
        "Watch a short commercial, and get a free heart!\n(Only if you don't have one.)", //261
        "Watch a short commercial, and get a random buff.\n(Only if you don't already have one.)", //262
        "Credits", //263
        "Heart", //264
        "Buff", //265
        "Later", //266
            
        
        /* Confirms */
        " Credits recieved.", //267
        "Gem(s) recieved.", //268
        "1 Heart recieved.", //269
        " Hearts recieved.", //270
        " Gained damage buff.", //271
        " Gained health buff.", //272
        "A surprise gift has arrived!", //273
            
        /*      Tutorial Screens        */
        "Mysterious Shop", //274
        "Get Free Bonus", //275
        "Select", //276
        "Discard", //277
        "Continue", //278
        "Tutorials",
        "How to Attack",
        "How to Dodge",
        "How to Counterattack",
        "How to Use Skills",
        "How to Dodge Combo Attacks",
        "Close", //285
        
        /*          Save Load       */
        "Give Up", //286
        "[ ! ] This game does not save any data in the server.\nIf you remove the game, all your data will be lost.", //287
        "# The Credits can only be used for the current hero.", //288
        "# The Artifacts gives permanent effects to all your heroes.", //289
        "Hearts are fully restored! Prepare for battle!", //290
        "Time to battle!", //291
        "Please come back! An epic battle awaits you!", //292
        "The kingdom needs a hero now!", //293
        
        "- Save Data -", //294
        "Save", //295
        "Load", //296
        "Cancel", //297
        "[ ! ] Do not close the application or disconnect from the network.", //298
        "- Wating for Result... -", //299
        "Cancel", //300
        "- Load Data -", //301
        "Load", //302
        "Cancel", //303
        "[ ! ] All your current progress will be lost.", //304
        "Game Saved.", //305
        "Failed.", //306
        "Game Loaded.", //307
        "Failed.", //308

        "- Input the Serial Number on your Coupon -", //309
        "Confirm", //310
        "Cancel", //311
        "- Wating for Result... -", //312
        "Cancel", //313
        
        "{1} Gems Recieved.", //314
        "{1} Heart(s) Recieved.", //315
        "Advertisements Removed.", //316
        "Hero {1} Unlocked.", //317
        "Failed to Receive the Rewards." //318

    };
}
