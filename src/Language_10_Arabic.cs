using UnityEngine;

/// <summary>
/// Holds only the static Arabic table strings, which parallels Language_0_English.strings entry for
/// entry.
/// </summary>
public class Language_10_Arabic {

    /// <summary>
    /// Does nothing. Since strings is static, it is reachable through the type without creating an
    /// instance.
    /// </summary>
    public Language_10_Arabic()
    {

    }
    
    /// <summary>
    /// These are the same 319 entries, indices 0 to 318, in the same order as
    /// Language_0_English.strings. Each entry must stay at the index of the English text it
    /// translates, so a change of count or order has to be matched in both tables.
    /// </summary>
    public static string[] strings =
    {
        /*    Introductions    */         // 0
        "منذ فترة طويلة، كان هناك archmage مع قوة الصوفي\n\nانها محمية المملكة مع لها 12 الرسل",
        
        "يوم واحد، بعد تمرير الملك بعيدا، واختفى دون سابق إنذار، ثم بدأت حرب لا نهاية لها ضد وحوش",
        
        "أسطورة تقول أنه ليس هناك سوى البطل مع القطع الأثرية من archmage والرسل يمكن أن تنتهي هذه الحرب",
        
        "انتظر الناس لاختيار واحد، على أمل كانت أسطورة حقيقية\n\n لفترة طويلة...",
        
        /*    Skill Names    */        // 4
        "،يُشْفَى",        //Heal
        "الشفاء هالة",     //Healing Aura
        "لقطة الطاقة",     //Power Strike
        "بَرْق",             //Lightning
        "يَنْزِف",             //Bleed
        "سَمّ",             //Poison
        "يَعْكِس",     //Reflect
        " يَصعق",       //Stun
        " يَمْنَع",   //Block
        "يَحْمي",     //Shield
        "يَحْمي",   //Protection
        "سِلْسِلة",     //Shackle
        
        /*    Heroes    */        // 16
        " : مهارة ",         //" skill : "
        " : مُسْتَوى \n",       //"\n level : "
        "- المرحلة الأخيرة : ",      //" - last stage : ",
        " مرحلة واضحة \n\n",     //"\n\n Clear stage "
        "مع \n",     //" with\n",
        "لفتح هذا البطل. \n",     //"\n to unlock this hero."
        "تسبب المزيد من الضرر : ",     //"Increase damage : "
        " : يَتَحَمَّل المزيد من الضرر",     //"Increase survivability : "
        " : تسبب ضربة حاسمة في كثير من الأحيان",     //"Increase critical hit chance : "
        " : استرداد أكثر صحة بعد كل معركة:",     //"Increase health recovery bonus after each battle : "
        
        /*    Game    */        
        "جائزة",     //" NEED MORE CREDIT",
        " خاص بـِ جائزة",     //"CREDIT",
        "قتل رب!",     //"VICTORY!",
        "توفي",     //"GAME OVER",
        "حصل جائزة",     //" credit earned."
        
        /*    Hero Hints    */    
        "أرغ! الصراخ الحاد للشيطان وردد. وكان هناك جديد\n\nالآن لم يكن هناك أي مبتدئ بعد الآن. مجرد رجل ولدت من جديد كمحارب حقيقي في نهاية معركة طويلة.",        // 31
        "أرغ! الصراخ الحاد للشيطان وردد. وكان هناك قتال\n\nمع الجوع لا يمكن وقفها للقتال، وقال انه بقي في ساحة المعركة واستمرار القتال. لا أحد يسمع عنه منذ ذلك الحين بعد الآن",
        "وجاءت نهاية الحرب قرب. قد شيطان سقط على الأرض، وحوش متناثرة. وكان هناك المحارب\n\nقاد الحرب في خط المواجهة في المعركة، وأصبح أعظم العام للمملكة. حتى بعد ذلك، وقال انه قد خاض العديد من المعارك مع أتباعه",
        "الفأس البطل اخترقت قلب شيطان. هل هذه هي نهاية في نهاية المطاف؟ تمتم البربري مع التنفس الخام.\n\nجاء إلى هذه الأرض البعيدة للعثور على قتاله. ثم غادر مرة أخرى، مع هنتر للعثور على آخر معركة",
        "وجاءت نهاية الحرب قرب. قد شيطان سقط على الأرض، وحوش متناثرة. وكان هناك راهب\n\nوأشاد الناس له للحفاظ على المملكة آمنة بيديه العاريتين. ومنذ ذلك الحين، بقي في المملكة وكافح لتعليم تلاميذه",
        "قبضة البطل اخترقت قلب شيطان. هل هذه هي نهاية في نهاية المطاف؟ تمتم مارشال الفنان مع التنفس الخام\n\nوكان قد شارك في حرب لاختبار قوته. بعد المعركة، وقال انه اختبأ من الآخرين، من أجل مواصلة تدريبه",
        "أرغ! الصراخ الحاد للشيطان وردد. وكان هناك الساحر\n\nبعد سلسلة من المعارك، كان أقرب إلى عيد الغطاس في Archmage ل. بقي في ساحة المعركة بعد المعركة، لا يزال القتال",
        "وجاءت نهاية الحرب قرب. قد شيطان سقط على الأرض، وحوش متناثرة. وكان هناك كاهن\n\nاحتفظ المملكة آمنة مع سلطته المقدسة. وأشاد كثير من الناس له، وبقي في المملكة لمساعدتها",
        "أرغ! الصراخ الحاد للشيطان وردد. وكان هناك الساحر\n\nفاز المعركة التي كتبها سلطان الظلمة، ولكن كان الناس يخافون منه بسبب ذلك. يوم واحد اختبأ نفسه ولم أعود من أي وقت مضى بعد",
        "وجاءت نهاية الحرب قرب. قد شيطان سقط على الأرض، وحوش متناثرة. وكان هناك الخيميائي\n\nوجدت أسرار العالم خلال الحرب الطويلة. غادرت خطى كبيرة على إعادة بناء المملكة والعالم، مع معرفتها كبيرة والحكمة",
        "موجة البطل اخترقت قلب شيطان. هل هذه هي نهاية في نهاية المطاف؟ تمتم معالج مع التنفس الخام\n\nقادت الحرب معها قوة أسطورية. لكن يوم واحد، أدركت المعنى الحقيقي للأسطورة عن Archmage، واختفى فجأة معها التلاميذ",
        "أرغ! الصراخ الحاد للشيطان وردد. وكان هناك آرتشر\n\nوقالت إنها نشأت أقوى مع معركة طويلة. بقيت في أرض المعركة وأبقى تبحث عن المعركة، واحدا تلو الآخر",
        "أرغ! الصراخ الحاد للشيطان وردد. وكان هناك صياد\n\nتجارب مكثفة الحرب اهتزت لها. بعد فترة وجيزة من مغادرتها رحلة طويلة مع البربري للعثور على فريسة أخرى",
        "وجاءت نهاية الحرب قرب. قد شيطان سقط على الأرض، وحوش متناثرة. وكان هناك حارس\n\nقادت الحرب في خط المواجهة في المعركة، وأصبح أعظم العام للمملكة. وتابعت صيد الوحوش المتبقية معها أتباعه المخلصين",
        "أرغ! الصراخ الحاد للشيطان وردد. وكان هناك قناص\n\nانها غزا المعارك الكبرى مع قدرتها الفريدة. ولكن في يوم من الأيام أنها اختفت. الإشاعات تقول أنها سلمت نفسها إلى قاتل",
        "شفرة البطل اخترقت قلب شيطان. هل هذه هي نهاية في نهاية المطاف؟ تمتم قاتل مع التنفس الخام\n\nكانت صكا الأكثر الأقوى بين الأبطال أثناء الحرب. ولكن مثلما ظهرت فجأة، اختفت فجأة يوم واحد. لا أحد يعرف اسمها وجهه",
        
        /*    Names    */        // 47
        "مغلق",      //Blocked
        "وسجل هاميلتون",      //Novice
        "مُحارِب",      //Warrior
        "مُحارِب",      //Soldier
        "بربري",      //Barbarian
        "راهِب",      //Monk
        "الفنان مارشال",      //Martial Artist
        "ساحر",      //Sorcerer
        "كاهِن",      //Priest
        "مشعوذ",      //Warlock
        "المشتغل بالكيمياء القديمة",      //Alchemist
        "ساحِر",      //Wizard
        "رامي السهام",      //Archer
        "صَيّاد",      //Hunter
        "الجوال",      //Ranger
        "قناص",      //Sniper
        "قاتل",      //Assassin
        
        "السيف الرسول",      //Sword of the Apostle
        "قفاز النبي",      //Guntlet of the Apostle
        "درع الرسول",      //Breastplate of the Apostle
        "إن الدفة للنبي ",      //Helm of the Apostle
        "حذاء الرسول",      //Boots of the Apostle
        
        "Archmage السيف",      //Sword of the Great Wizard
        " Archmage قفاز",      //Guntlet of the Great Wizard
        " Archmage درع",      //Breastplate of the Great Wizard
        "Archmage إن الدفة ",      //Helmof the Great Wizard
        "Archmage حذاء",      //Boots of the Great Wizard
        
        "قلب العملاق ",      //Giant's Heart
        "تميمة للاسترداد",      //Amulet of Recovery
        "Regen تميمة ",      //Amulet of Regeneration
        "الكسارة الصلب",      //Steel Breaker
        "حقيبة من الطمع",      //Bag of Greed
        "الصدر من الطمع",      //Chest of Greed
        
        "الأسنان كايميرا",      //Chimaera's Tooth
        "القرن كايميرا",      //Chimaera's Horn
        "مخلب كايميرا",      //Chimaera's Claw
        "الأسنان التنين",      //Dragon's Tooth
        "القرن التنين",      //Dragon's Horn
        "مخلب التنين",      //Dragon's Claw
        "حلقة القدس",      //Ring of Holiness
        "حلقة ورقة",      //Ring of Blade
        "حلقة من الوقت",      //Ring of Time
        "الساعة الصوفي",      //Mysterious Clock
        
        /*      Artifact Descriptions      */
        " إلحاق المزيد من الضرر من الوحوش العادية",      //"Increases damage against regular mosnters.
        "لدينا المزيد من الفرص لتسبب المزيد من الضرر لوحوش عادية ",      //"Increases chance to deal critical damage against regular monsters.
        "يأخذ أقل ضررا من الوحوش العادية ' هُجوم",      //"Reduces damage from regular monsters.
        "لديك فرصة أكبر لمواجهة الوحوش العادية ' هُجوم",      //"Increases chance to counterattack against regular monsters.
        "لدينا أكثر من فرصة للتهرب من الوحوش العادية ' هُجوم",      //"Increases chance to dodge attacks from regular monsters.
        "تسبب المزيد من الضرر لل مُدير الوحش",      //"Increases damage against boss mosnters.
        " لدينا المزيد من الفرص لتسبب المزيد من الضرر مُدير الوحش",      //"Increases chance to deal critical damage against boss monsters.
        "تأخذ أقل ضرر مُدير الوحش ' هُجوم",      //"Reduces damage from boss monsters.
        "لديك فرصة أكبر لمواجهة مُدير الوحش ' هُجوم",      //"Increases chance to counterattack against boss monsters.
        "لدينا أكثر من فرصة للتهرب من مُدير الوحش ' هُجوم",      //"Increases chance to dodge attacks from boss monsters.
        "الحصول على مزيد من الصحة على تحمل المزيد من الضرر.",      //"Increases health.
        "استرداد الصحة بعد كل معركة.",      //"Increases health recovery bonus after each battle.
        "يتعافى بشكل منهجي الصحة.",      //"Regenerates more health over time.
        "تجاهل الضرر تخفيض الوحش",      //"Ignores enemy's damage reduction.
        "الحصول على مزيد من المكافآت من الوحوش العادية.",      //"Increases the amount of credits that drops from regular monsters.
        "الحصول على مزيد من المكافآت من مُدير الوحوش ",      //"Increases the amount of credits that drops from boss monsters.
        "استرداد الصحية من خلال مهاجمة الوحوش العادية.",      //"Regenerates health when attacking regular monsters.
        "سبب الضرر بانتظام على مدى فترة من الزمن إلى وحوش العادية ' هُجوم ",      //"Reflects some of the damage dealt by regular monsters.
        "تسبب ضررا بصورة منتظمة على مدى فترة من الزمن تحت الوحوش العادية",      //"Deals damage over time against regular monsters.
        "استرداد الصحية من خلال مهاجمة مُدير الوحوش ",      //"Regenerates health when attacking boss monsters.
        "سبب الضرر بانتظام على مدى فترة من الزمن إلى مُدير وحوش ' هُجوم ",      //"Reflects some of the damage dealt by boss monsters.
        "تسبب ضررا بصورة منتظمة على مدى فترة من الزمن تحت مُدير الوحوش ",      //"Deals damage over time against boss monsters.
        " استرداد الصحية باستخدام المهارات",      //Regenerates extra health when using skills.
        "يُسبّب الضرر باستخدام المهارات ",      //"Deals extra damage when using skills.
        "يكون لها تأثير دائم على القدرة أطول",      //"Extends the duration of skill effects.
        "يقلل من الوقت من قدرة التبريد",      //"Reduces skill cooldowns.
        
        /*    Enemy Names    */  // 116
        "زهرة الوحش",       //Beast Flower"
        "سلحفاة مزدوجة",       //Mutant Turtle"
        "Ent",       //Ent"
        "مشاهد",       //Beholder"
        "Golem",       //Golem"
        "عِمْلاق",       //Giant"
        "مستذئب",       //Werewolf"
        "Dryad",       //Dryad"
        "العقرب رجل",       //Scolpionman"
        "سحلية الرجل",       //Lizardman"
        "Yeti",       //Yeti"
        "مينوتور",       //Minotaurs"
        "Tressym",       //Tressym"
        "Wyvern",       //Wyvern"
        "البومة الدب",       //Owlbear"
        "الغرفين حيوان خرافي",       //Griffin"
        "كايميرا",       //Chimaera"
        "تِنّين",       //Dragon"
        "الاموات الاحياء",       //Zombie"
        "هيكل عظمي",       //Skeleton"
        "Hellhound",       //Hellhound"
        "فارس الموت",       //DeathKnight"
        "غضب",       //Wrath"
        "شيطان",       //Demonlord"
        
        
        /*    Main menu    */
        "فرار",      //"Skip",
        "الأبطال الوقت",      //"Timing Hero",
        "- التي تعمل باللمس لبدء -",      //"- Touch to start -",
        " بَطَل حدد ",      //"Hero Select",
        "التحف",      //"Artifacts",
        "يَخْتار",      //"Select",
        "يَرْجِع",      //"Back",
        "قائمة التحف",      //"Artifacts List",
        " : مُسْتَوى \n\n",      //"\n\nLevel : ",
        "زعماء واضح مع الأبطال للحصول على القطع الأثرية جديدة",      //"Defeat boss monsters with various heroes to get new artifacts.",
        "يُرَقّي",      //"Upgrade",
        "ضَرَر",      //"Damage",
        "صِحّة",      //"Health",
        "خَطير",      //"Critical Hit Chance",
        "Regen",      //"Health Regeneration",
        
        /*       Game      */ // 155
        " !مَعْرَكة ",       //"Battle!",
        "مَرْحَلة",      //"Stage ",
        "يُرَقّي",      //"Upgrade",
        "يُوقِف",      //"Pause",
        " يُكْمِل",      //"Continue",
        "مَرْحَلة",      //"Stage ",
        "! يُخْلي ",      //" Clear!",
        "مقفلة بطل جديد !",       //"New Hero Unlocked!",
        "التحف هامش مقفلة !",       //"Artifact Slot Unlocked!",
        "! تحديد قطعة أثرية ",       //"Select an Artifact",
        "...عفوا! لا فتحات كفى",       //"Oops! Not Enough Slots…",
        " اختيار واحد أن يحكم ",       //"Select One to Discard",
        "حَديث قطعة أثرية مقفلة",       //"New Artifact Unlocked",
        "قطعة أثرية تحسين",       //"Artifact Upgraded",
        "! التحف فتحة القصوى ",       //"Artifact Slot Maxed Out!",
        "واحد أكثر بوس للتغلب على فتح فتحة التالي ",       //"1 More Boss Monster to Defeat to Unlock Next Slot.",
        "أكثر الرؤساء إلى فوز لفتح فتحة التالي",       //" More Bosses Monsters to Defeat to Unlock Next Slot.",
        
        /*    Hit Chance    */ // 172
        "نَصْر",       //"V I C T O R Y",
        "! مبالغة ",       //"O V E R K I L L!",
        "! فرص مضادة ",       //"COUNTERATTACK NOW!",
        "!!! غَضَب شَديد",       //"R A G E !!!",
        
        /*    Commons    */ // 176
        "جائزة",       //" Cr",
        " : جائزة",       //"credit : ",
        
        /*    Tutorials    */ // 178
        "- دروس -",       //"- Tutorial -",
        "اضغط السيف للهجوم",       //"Tap the sword button to attack.",
        "اضغط لأعلى / أسفل / يسار للتهرب.",       //"Tap up/down/left buttons to dodge.",
        "تمرير إلى هجوم مضاد",       //"Swipe the screen rapidly to counter attack.",
        "رمز الحنفية أدناه لاستخدام المهارة",       //"Tap the icon below to use skills.",
        " كن حذرا! \n مدرب يمكن أن تجعل هجوم مجتمعة. ",       //"Careful!\nBoss monsters can hit multiple times at once.",
        
        /*    Facebook Sharing    */ // 184
        "! مشاركة نصركم ",       //"Share Your Victory!",
        " ألف مبروك. لقد هزم رب العمل. لماذا لا التباهي لأصدقائك؟\n\n(مُكافَأة :",       //"Congratulations. You've defeated the boss monster. Why don't you brag about it to your friends?\n\n(rewards : ",
        "( جائزة ",       //" Cr)",
        "Facebook \n الفيسبوك",       //"Share on\nFacebook",
        "Twitter \n الفيسبوك",       //"Share on\nTwitter",
        "!لا",       //"No",
        "!Facebook مشاركة انتصاركم في ",       //"Share Your Victory on Facebook!",
        "يَضع",       //"Share",
        "ليس الآن",       //"Not Now",
        "-نشر نتيجة-",       //"- Posting Result -",
        " خطأ في الوصول",       //"Login failed.",
        "ألغيت",       //"Cancelled.",
        "تم نشره بنجاح",       //"Posting Successful.",
        "نشر خطأ",       //"Posting Failed.",
        "طلب معالجته",       //"Request Proceeded.",
        "يرجى الانتظار لنشر",       //"- Please Wait… -",
        "فرار",        //"Skip",
        "أنا فقط للفوز على رب! مثيرة RPG السيطرة! [الأبطال الوقت] ",       //"I just won the battle against the boss monster! 8-BIT RETRO RPG with thrilling controls! [Timing Hero] ",
        "Facebook مشاركة الشرائية الخاصة بك في",       //"Brag about what you've just got to friends on Facebook!",
        "أنا فقط اشترى",       //"Friends, I've just got ",
        "الأحجار الكريمة في [الأبطال الوقت] - سيطرة RPG مثيرة!",       //" Gems in [Timing Hero] - the 8-BIT RETRO RPG with thrilling controls! ",
        
        /*    Feedbacks    */ // 205
        "هل من المرح؟",       //"What do you think of our game?",
        "يرجى التمتع عبتنا. انها لعبة ممتعة؟\n\n (مُكافَأة : ",       //"Thank you for your time for playing our game! We want to know if you are having fun or not. \n\n(rewards : ",
        "(جائزة ",       //" Cr)",
        " ! مَرَح ",       //"It's fun!",
        " ... مُمِلّ",         //"It's boring...",
        "يرجى تعطينا النتيجة",      //"Please Rate Our Game",
        "تقييمك ستكون قيمة للغاية بالنسبة لنا",      //"We appriciate all your time and consideration. Your rating will be invaluable to us.",
        "مَسَاعَدة",       //"Rate",
        "في وقت لاحق",       //"Later",
        
        /*    Invitations    */ // 214
        " هل يمكن أن تصبح أقوى ",      //"You Can Be Stronger!",
        " آسف ... إذا كنت أقوى قليلا ... لماذا لا يشتري بعض Dia وتكون أقوى من ذلك بكثير؟",       //"Do not give up! You could have won if you were a bit stronger! If you are having a hard time, why don’t you buy some Gems and become even much stronger?",
        "الذهاب إلى متجر",       //"Buy",
        " لا",       //"No",
        "أعرض للأصدقاء",       //"Introduce To Friends",
        "كنت يلهون؟ ثم عليك أن تدخل في اللعبة لدينا 2 الأصدقاء في ثلاثة أيام؟\n\n(مُكافَأة:",       //"Are you enjoying our game? If so, Are you enjoying fun? If so, introduce the game to 2 of your friends in 3 days and get some free stuff!\n\n(rewards : ",
        "(جائزة ",       //"Cr)",
        "حَسَنًا",   //"Yes",
        " لا",       //"No",
        
        /*    Store    */
        "بشراء بنجاح!",       //"Purchase Successful",
        "مشاركتها مع الأصدقاء، والحصول على 10٪ منحة !Dia",      //"Share with friends and get 10% bonus Gems!",
        "Facebook \n الفيسبوك",      //"Share on\nFacebook",
        "في وقت لاحق",      //"Later",
        "فإنه يأخذ المزيد من المكافآت",       //"You Need More Credits",   
        "♦ يَدْفَع ",      //"Pay ♦ ",
        " بدلا من ",      //" instead of ",
        " . جائزة",      //" Credits.",
        "كنت في حاجة الى القلب",      //"You Need an Heart",
        ".1♥ بدلا من ",      //" instead of ♥ 1.",
        "أنت تحتاج إلى مزيد من فتحة",      //"You Need More Slots",
        "الحصول على فتحة إضافية",      //" to get an additional slot.",
        "فتح بطل",     //"Unlock a Hero",
        ". لفتح البطل الجديد ",      //" to unlock a new hero.",
        " يَدْفَع ",      //"Yes",
        "في وقت لاحق",      //"Later",
        "ليس كافي Dia",      //"Not Enough Gems",   
        "متجر الغموض",       //"Mysterious Shop",
        "كومة من الأحجار الكريمة",      //"Pile of Gems",
        "كيس من الأحجار الكريمة",      //"Bag of Gems",
        "زَكيبة من الأحجار الكريمة",      //"Sack of Gems",
        "صُنْدوق من الأحجار الكريمة",      //"Box of Gems",
        "صُندوق من الأحجار الكريمة",      //"Chest of Gems",
        "غرفة من الأحجار الكريمة",      //"Vault of Gems",
        "كومة من جائزة",      //"Pile of Credits",
        "كيس من جائزة",      //"Bag of Credits",
        "صُندوق من جائزة",      //"Chest of Credits",
        "كومة من قلوب",      //"Pile of Hearts",
        "كيس من قلوب",      //"Bag of Hearts",
        "صُندوق من قلوب",      //"Chest of Hearts",
        "يُغْلِق",      //"Close",
        "-شراء الأحجار الكريمة وإزالة الإعلانات-",      //"- Purchasing Gems will remove Ads. -",
        "شَيء إضافيّ",      //"Bonus",
        "غير محدود",         //"Unlimited",
        
        /* Locked hero description*/
        "♦هذا البطل يمكن أن تكون مقفلة فقط مع \n\n",     //"\n\n This hero can only be unlocked\n with ♦.",  
        
        /* Hero selection Screen */
        "يَفْتَح", //Unlock

        /* Free bonus Screen */
        "مُكافَأة الحرة", //FREE BONUS
        "(هناك مفاجأة)\n.شاهد فيديو قصير، والحصول على مكافأة مجانية. والأمر متروك المرحلة الأخيرة", //"Watch a short commercial, and get some free Credits! You get the Credits when you clear the stage.\n(There is also a surprise gift!)"
        "مشاهدة شريط فيديو قصير، والحصول على قلب مجانا.\n(إلا إذا كان لا قلب)", //"Watch a short commercial, and get a free heart!\n(Only if you don't have one.)"
        "(فقط إذا لم يكن هناك مروحة) \n.شاهد فيديو قصير، والحصول على مروحة عشوائيا", //"Watch a short commercial, and get a random buff.\n(Only if you don't already have one.)",
        " جائزة", //"Credits",
        "قَلْب", //"Heart",
        "الهاوي", //"Buff",
        "في وقت لاحق", //"Later",
        
        /* Confirms */
        "جائزة وقد وردت", //" Credits recieved.",
        " تلقى Dia ", //"Gem(s) recieved.",
        "قَلْب وقد وردت", //"1 Heart recieved.",
        "القلوب وقد وردت", //" Hearts recieved.",
        "الضرر الهواة تؤخذ", //" Gained damage buff.",
        "تلقى الهواة الصحة", //" Gained health buff.",
        "!مُفاجَأة", //"A surprise gift has arrived!",
        
        
        /*      Tutorial Screens        */
        "متجر الغموض", //"Mysterious Shop"
        " ينال مُكافَأة الحرة", //"Get Free Bonus"
        "يَخْتار", //"Select"
        " يَنبُذ", //"Discard"
        " يُكْمِل", //"Continue"
        "دروس ", 
        "كيفية الهجوم", 
        "كيفية يَتجَنّب", 
        "كيف نحسب", 
        "كيفية استخدام المهارة", 
        "هجوم التحرير والسرد",
        "يُغْلِق", //"Close"
        
        /*          Save Load       */
        "التخلي عن المعركة", //286
        "]![الأبطال الوقت لا تخزن أي بيانات عن الخدمة.\nإذا قمت بإزالة اللعبة، كل حفظ البيانات سوف تكون إعادة تعيين", //287
        "جائزة يتم استخدامه فقط للبطل الحالي #", //288
        "تأثير التحف جميع الأبطال ينطبق#", //289
        "!هارتس كامل، بطل جاهز للمعركة", //290
        "!على استعداد للمعركة", //291
        "!تعال! المعركة قادمة", //292
        "!تعال، بطل", //293
        
        "- حفظ النسخ الاحتياطي البيانات -", //294
        "يَحْفَظ المَلَفّات ", //295
        "تحميل", //296
        "يُلْغي", //297
        "]![لن إيقاف تشغيل التطبيق أو قطع الاتصال من الشبكة.", //298
        "-انتظار نتيجة-", //299
        "يُلْغي", //300
        "- تحميل من البيانات أدناه -", //301
        "تحميل", //302
        "يُلْغي", //303
        "]![.سيتم إزالة البيانات المحلية الحالية", //304
        "تم حفظ البيانات بنجاح", //305
        "خطأ في حفظ البيانات", //306
        "وقد تم تحميل البيانات بنجاح", //307
        "خطأ في تحميل البيانات", //308

        "-أدخل الرقم التسلسلي للقسيمة-", //309
        "يُؤَكِّد", //310
        "يُلْغي", //311
        "-انتظار نتيجة-", //312
        "يُلْغي", //313
        
        " تلقى Dia {1} ", //314
        " تلقى{1} قلوب ", //315
        "الإعلان الخلالي حذف.", //316
        "بطل ؟؟؟ مقفلة.", //317
        "لا يمكن الحصول على مكافأة." //318
    };
}
