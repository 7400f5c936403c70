/*
 * Holds the game's German text as one static array of strings. The strings are reached only by
 * position, because there are no keys. The entries come in groups: opening story pages, skill
 * names, stat labels, hero ending stories, hero names, artifact names and then their effect
 * descriptions, monster names, menu and button labels, tutorial hints, sharing and store prompts,
 * reward notices, and save, load and coupon messages. Several entries are fragments with leading
 * or trailing spaces or line breaks, so they only read correctly when joined with numbers or with
 * other entries. The class has no methods, and the array is built by its field initializer.
 */
using UnityEngine;

// チュートリアル 昔のテキストが表示されても気にせず、次ページがないので注意

public class Language_5_German
{
	/// <summary>
	/// Inserting, removing or reordering an entry shifts the index of every later entry. For
	/// example, the four story pages fill indices 0 to 3, so "Heilen" is at index 4, and adding a
	/// fifth page moves it to 5. Equal texts such as "Später", "Abbrechen" and "Nein" appear at
	/// several positions, and each copy holds its own slot. The field is public, static and not
	/// readonly, so any code may replace the array or overwrite its entries. The array's length is
	/// fixed once it is created. Keep the ♦ and ♥ symbols and the \n breaks, because they are part
	/// of the text.
	/// </summary>
	public static string [] strings = new string [] {		
		
		"Vor langer Zeit gab es eine Erzmagierin mit einer mystischen Kraft.\n\nSie beschützte das Königreich mit ihren 12 Aposteln.",
		"Eines Tages, nachdem der König verstarb, verschwanden sie ohne Vorwarnung, woraufhin ein endloser Krieg mit den Monstern ausbrach.",
		"Der Legende nach kann nur ein Held, der die Artefakte des Erzmagiers und der Apostel hat, diesen Krieg beenden kann.",
		"Die Leute warteten auf den Auserwählten, in Hoffnung darauf, die Legende sei wahr.\n\n Für eine lange Zeit …",

		"Heilen", //six
		"Heilende Aura",
		"Kraftschuss",
		"Lichtblitz",
		"Bluten",
		"Gift",
		"Reflektieren",
		"Betäuben",
		"Blocken",
		"Schild",
		"Schützen",
		"Ketten", //seventeen

		" Skill : ",
		"\n Level : ",

		" - letztes Level : ",
		"\n\n Schließe Level ",
		" mit\n",
		"\n um einen dies Helden freizuschalten. ",

		"Füge mehr Schaden hinzu : ",
		"Halte mehr Schaden aus : ",
		"Füge öfter kritischen Schaden hinzu : ",
		"Stelle mehr Leben nach jeder Schlacht wieder her : ",

		"Kopfgeld",
		"Eigenes Kopfgeld",
		
		"BOSS-KILL!",
		"DU BIST GESTORBEN",
		"Kopfgeld verdient.",
		
		"Argh! Der scharfe Schrei des Dämonen hallte wieder. Und dort war der Neuling.\n\nNun gab es dort keinen Neuling mehr. Nur ein Mann, der nach einem langen Kampf als wahrer Krieger wiedergeboren wurde.",
		"Argh! Der scharfe Schrei des Dämonen hallte wieder. Und dort war der Kämpfer.\n\nMit einem unstillbaren Durst nach der Schlacht, zog er weiterhin in Gefechte. Niemand hat seitdem jemals wieder von ihm gehört.",
		"Das Ende des Krieges trat nahe. Der Dämon war zu Boden gegangen, die Monster verstreuten sich. Und dort war der Krieger.\n\nEr führte den Krieg von der Frontlinie der Schlacht an und wurde zu dem größten General des Königreiches. Selbst danach kämpfte er in vielen Schlachten mit seinen Anhänger.",
		"Die Axt des Helden durchschlug das Herz des Dämonen. Ist dies nun schließlich das Ende? Murmelte der schwer atmende Barbar.\n\nEr kam in dieses ferne Land, um seinen Kampf zu finden. Er machte sich danach mit dem Jäger auf, einen anderen Kampf zu finden.",
		"Das Ende des Krieges trat nahe. Der Dämon war zu Boden gegangen, die Monster verstreuten sich. Und dort war der Mönch.\n\nDie Leute rühmten ihn dafür, dass er das Königreich mit seinen bloßen Händen beschützte. Seitdem verweilt er im Königreich und versucht mühselig, seine Lehren zu verbreiten.",
		"Die Faust des Helden durchschlug das Herz des Dämonen. Ist dies nun schließlich das Ende? Murmelte der schwer atmende Kampfkünstler.\n\nEr hatte an diesem Krieg teilgenommen, um seine Stärke zu testen. Nach dem Kampf zog er sich zurück, um in Ruhe sein Training fortzuführen.",
		"Argh! Der scharfe Schrei des Dämonen hallte wieder. Und dort war der Zauberer.\n\nNach einer Reihe an Kämpfen war er der Offenbarung des Erzmagiers sehr viel näher. Er verblieb nach dem Kampf auf dem Schlachtfeld, weiterhin kämpfend.",
		"Das Ende des Krieges trat nahe. Der Dämon war zu Boden gegangen, die Monster verstreuten sich. Und dort war der Priester.\n\nEr beschützte das Königreich mit seiner heiligen Macht. Viele Leute verehrten ihn und er blieb im Königreich, um ihnen zu helfen.",
		"Argh! Der scharfe Schrei des Dämonen hallte wieder. Und dort war der Hexenmeister.\n\nEr gewann den Kampf durch die Kraft der Dunkelheit, doch Leute fürchteten sich deswegen vor ihm. Eines Tages tauchte er unter und kam niemals je zurück.",
		"Das Ende des Krieges trat nahe. Der Dämon war zu Boden gegangen, die Monster verstreuten sich. Und dort war die Alchemistin.\n\nIm Laufe des langen Krieges enthüllte sie die Geheimnisse der Welt. Sie hinterließ große Fußstapfen in dem Wiederaufbau des Königreich und der Welt, dank ihres großen Wissens und ihrer Weisheit.",
		"Der Zauber des Helden durchschlug das Herz des Dämonen. Ist dies nun schließlich das Ende? Murmelte die schwer atmende Magierin.\n\nSie führte den Krieg mit ihrer epischen Macht an. Eines Tages jedoch wurde ihr die Wahre Bedeutung der Legende des Erzmagiers klar und sie verschwand plötzlich mit ihren Anhängern.",
		"Argh! Der scharfe Schrei des Dämonen hallte wieder. Und dort war die Bogenschützin.\n\nDer lange Kampf machte sie umso stärker. Sie blieb auf dem Schlachtfeld und suchte weiterhin nach einem Kampf, einem nach den anderen.",
		"Argh! Der scharfe Schrei des Dämonen hallte wieder. Und dort war die Jägerin.\n\nDie erbitterte Erfahrung des Krieges erschütterte sie. Kurz danach zog sie auf eine lange Reise mit dem Barbaren los, um weitere Beute zu finden.",
		"Das Ende des Krieges trat nahe. Der Dämon war zu Boden gegangen, die Monster verstreuten sich. Und dort war die Waldläuferin.\n\nSie führte den Krieg von der Frontlinie an und wurde eine der besten Generäle des Königreiches. Sie Jagd weiterhin Monster mit ihren treuen Anhängern.",
		"Argh! Der scharfe Schrei des Dämonen hallte wieder. Und dort war die Scharfschützin.\n\nSie überwand bedeutende Schlachten mit ihren einzigartigen Fähigkeiten. Eines Tages verschwand sie jedoch. Man sagt, sie wäre zu einem Attentäter geworden.",
		"Die Klinge des Helden durchschlug das Herz des Dämonen. Ist dies nun schließlich das Ende? Murmelte die schwer atmende Attentäterin.\n\nSie war als eine der stärksten Helden im Krieg bekannt. Doch so plötzlich wie sie erschien, verschwand sie auch eines Tages. Niemand kannte je ihren Namen oder ihr Gesicht.",

		"Gesperrt",
		
		"Neuling",
		"Kämpfer",
		"Krieger",
		"Barbar",
		"Mönch",
		"Kampfkünstler",
		"Zauberer",
		"Priester",
		"Hexenmeister",
		"Alchemistin",
		"Magierin",
		"Bogenschützin",
		"Jägerin",
		"Waldläuferin",
		"Scharfschützin",
		"Attentäterin",
		
		"Schwert des Apostel",
		"Stulpen des Apostel",
		"Rüstung des Apostel",
		"Helm des Apostel",
		"Stiefel des Apostel",
		"Schwert des Erzmagiers",
		"Stulpen des Erzmagiers",
		"Rüstung des Erzmagiers",
		"Helm des Erzmagiers",
		"Stiefel des Erzmagiers",
		"Herz des Riesen",
		"Amulett der Wiederherstellung",
		"Amulett der Regeneration",
		"Stahlbrecher",
		"Tasche der Gier",
		"Truhe der Gier",
		"Zahn der Chimäre",
		"Horn der Chimäre",
		"Kralle der Chimäre",
		"zahn des Drachen",
		"Horn des Drachen",
		"Kralle des Drachen",
		"Ring der Heiliger ",
		"Ring der Klingen",
		"Ring der Zeit",
		"Mystische Uhr", // 25
		
		"Füge normalen Monstern mehr Schaden zu.",
		"Erhöhe deine Chance auf kritische Treffer gegen normale Monster.",
		"Erhalte weniger Schaden von Angriffen normaler Monster.",
		"Erhöhe deine Chance, Angriffe normaler Monster zu kontern.",
		"Erhöhe deine Chance, Angriffen normaler Monster auszuweichen.",
		"Füge Boss-Monstern mehr Schaden zu.",
		"Erhöhe deine Chance darauf, Boss-Monstern kritischen Schaden zuzufügen.",
		"Erhalte weniger Schaden von Boss-Monster Angriffen.",
		"Erhöhe deine Chance, Boss-Monster Angriffe zu kontern.",
		"Erhöhe deine Chance, Boss-Monster Angriffen auszuweichen.",
		"Erhöhe deine Leben und halte mehr Schaden aus.",
		"Gewinne mehr Leben nach jeder Schlacht zurück.",
		"Gelangen mehr Leben dauerhaft zurück.",
		"Ignoriere die Schadens-Verringerung der Monster.",
		"Erhalte mehr Kopfgeld von normalen Monstern.",
		"Erhalte mehr Kopfgeld von Boss-Monstern.",
		"Erhalte Leben zurück, wenn du normale Monster angreifst.",
		"Füge Schaden hinzu, indem du manche Angriffe der normalen Monster reflektierst.",
		"Füge normalen Monstern durchgehend für eine gewisse Zeitspanne Schaden zu.",
		"Stelle mehr Leben durch angriffe auf Boss-Monster wieder her.",
		"Füge Schaden hinzu, indem du manche Angriffe der Boss-Monster reflektierst.",
		"Füge Boss-Monstern durchgehend für eine gewisse Zeitspanne Schaden zu.",
		"Erhalte Leben zurück, wenn du Skills benutzt.",
		"Füge Schaden zu, wenn du Skills benutzt.",
		"Verlängere die Dauer deiner Skill-Effekte.",
		"Reduziere die Abkühlzeit.", // 25
		
		"Monsterblume", //78
		"Doppelschildkröte",
		"Ent",
		"Betrachter",
		"Golem",
		
		"Riese",
		"Werwolf",
		"Dryade",
		"Skorpionmensch",
		"Echsenmensch",
		"Yeti",
		"Minotaurus",
		"Tressim",
		"Lindwurm", //90
		"Eulenbär",
		"Greif",
		"Chimäre",
		"Drache",
		"Zombie", //95
		
		"Skelett",
		"Höllenhund",
		"Todesritter",
		"Zorn",
		"Dämon", //100
		
		"Überspringen", //101
		"Helden der Zeit",
		"- Tippe zum Starten -",
		
		"Heldenauswahl", //104
		"Artefakte",
		"Wählen",
		"Zurück", //107
		
		"Artefaktenliste",
		"\n\nLevel : ",
		"Besiege Bosse mit Helden und erhalte neue Artefakte.",
		
		"Upgrade", //111
		"Schaden",
		"Gesundheit",
		"Kritisch", //114
		"Regeneration",
		
		"Schlacht!", // 115
		
		"Level", // 116
		"Upgrade",
		
		"Pause", //118
		"Fortfahren",
		
		"Level", //120
		"Fertig!",
		"Neue Helden freigeschaltet!",
		"Artefakt Slot freigeschaltet",
		"Wähle ein Artefakt",
		"Oh je! Nicht genügend Slots…",
		"Wähle eins zum Verwerfen",
		"Neues Artefakt freigeschaltet", //127
		"Artefakt aufgewertet",
		
		"Artefakt Slot Max!", //129
		"1 weiterer Boss zu schlagen, um nächsten Slot freizuschalten",
		" weitere Bosse zu schlagen, um nächsten Slot freizuschalten",
		
		"S I E G", //132
		"O V E R K I L L!", //133
		
		"KONTERCHANCE!", //134
		"Z O R N !!!", //135
		
		" Kopfgeld",
		"Kopfgeld : ",
		
		"- Tutorial -",
		"Tippe zum Angreifen auf das Schwert.",
		"Tippe hoch/runter/links um auszuweichen.",
		"Wische für einen Konterangriff.",
		"Tippe für Skills auf das untere Symbol.",
		"Sei vorsichtig!\nBosse können Combo-Angriffe ausführen.",
		
		"Teile deinen Sieg!", //143
		"Glückwunsch. Du hast den Boss geschlagen. Wieso prahlst du nicht damit vor deinen Freunden?\n\n (Belohnung : ",
		" Kopfgeld)",
		
		"Auf Facebook\nteilen", //145
		"Auf Twitter\nteilen", //146
		"Nein", //147
		
		"Teile deinen Sieg auf Facebook!", //148
		"Posten",
		"Nicht jetzt",
		
		"- Ergebnisse Werden Gepostet -", //151
		"Login fehlgeschlagen.",
		"Abgebrochen.",
		"Erfolgreich Gepostet.",
		"Posten Fehlgeschlagen.",
		"Anfrage Weiterverarbeitet.",
		"- Bitte warten, es wird gepostet -",
		
		"Überspringen", //158
		
		"Ich habe gerade den Boss geschlagen! Das mitreißende RPG! [Helden der Zeit] ", //159
		"Teile deinen Kauf auf Facebook.",
		"Gerade kaufte ich ",
		" Edelsteine in [Helden der Zeit] - das mitreißende RPG! ", //162
		
		"Macht es Spaß?", //163 
		"Vielen Dank, dass du unser Spielst. Macht dir das Spiel Spaß?\n\n(Belohnung : ", //164
		" Kopfgeld)",
		
		"Spaßig!",
		"Langweilig…", //166
		
		"Bitte Bewerte Uns", //167
		"Deine Bewertung ist für uns von unschätzbarem Wert.",
		"Hilfe",
		"Später", //170
		
		"Du könntest stärker sein", //171
		"Verzeihung… wenn du schon etwas stärker bist… wieso kaufst du dann nicht etwas Dia um noch stärker zu werden?",
		"Zum Laden gehen",
		"Nein", //164
		
		"Deinen Freunden Zeigen", //175
		"Amüsierst du dich? Würdest du dann 2 deiner Freunde unser Spiel in 3 Tagen zeigen?\n\n(Belohnung : ", //176
		"Kopfgeld)",
		"OK",
		"Nein", //179
		
		"Erfolgreich gekauft!", //180
		"Mit Freunden teilen und 10% Bonus Dia erhalten!",
		"Auf Facebook\nteilen",
		"Später", //183
		
		"Du brauchst mehr Kopfgeld", //184
		"♦ bezahlen", //185
		" anstatt ", //186
		" Kopfgeld.",
		"Du brauchst ein Herz",
		" anstatt ♥ 1.", //190
		"Du brauchst weitere Slots",
		" um einen weiteren Slot zu erhalten.", //192
		"Held Freigeschaltet",
		" um einen neuen Helden freizuschalten.", //194
		"Kaufen",
		"Später", //196
		"Nicht genügend Dia.", //197
		
		"Geheimnisvoller Laden", //198
		"Ein Haufen Edelsteine", //199
		"Tasche voller Edelsteine",
		"Sack voller Edelsteine", //201
		"Box voller Edelsteine",
		"Truhe voller Edelsteine",
		"Raum voller Edelsteine", //204
		"Ein Haufen Kopfgeld",
		"Tasche voller Kopfgeld",
		"Truhe voller Kopfgeld", //207
		"Ein Haufen Herze",
		"Tasche voller Herze",
		"Truhe voller Herzen", //210
		"Schließen",
		"- Edelsteine zu kaufen wird Werbung entfernen. -", //212
		
		"Bonus",
		
		"Unbegrenzt",
		"\n\n Dieser Held kann nur mit\n ♦ freigeschaltet werden.",
		"Freischalten",
		
		"Kostenlose Belohnung", //218
		"Sehe dir ein kurze Video an, um gratis Kopfgeld zu erhalten. Bis zum letzten Level.\n(Eine Überraschung wartet auf dich!)", //219
		"Sehe dir ein kurze Video an und erhalte ein Gratisherz.\n(Nur wenn keine Herzen übrig sind)",
		"Sehe dir ein kurzes Video an und erhalte einen zufälligen Buff.\n(Nur wenn zurzeit kein Buff wirkt)",
		"Kopfgeld",
		"Herz",
		"Buff",
		
		"Später", //225
		" Kopfgeld Erhalten.",
		" Dia Erhalten.",
		" Herz Erhalten.",
		" Herzen Erhalten.",
		" Schadens-Buff Erhalten.",
		" Gesundheits-Buff Erhalten.",
		"Überraschung!",
		
		"Geheimnisvoller Laden", //233
		"Hole dir eine gratis Belohnung",
		
		"Auswählen", //235
		"Verwerfen",
		"Fortfahren", //237
		
		"Tutorials", //238
		"So greift man an",
		"So weicht man aus",
		"So kontert man",
		"So benutzt man Skills",
		"Comboangriff",
		"Schließen", //244
		"Schlacht Aufgeben",
		
		"[ ! ] Helden der Zeit unterstützt Cloud Backup-Daten.\nSpeichere deine Daten daher häufig und erfreue dich mit mehr Sicherheit an dem Spiel.",
		"# Das Kopfgeld wird nur für den derzeitigen Helden benutzt.",
		"# Die Effekte der Artefakte werden für alle Helden angewandt.",
		
		"Held, die Herzen sind voll. Bereit für die Schlacht!",
		"Bereit für die Schlacht!",
		"Komm' zurück! Die Schlacht steht bevor!",
		"Held, komme zurück!",
		
		
		" - Datensicherung der Speicherdaten -",
		"Speichern", //256
		"Laden",
		"Abbrechen", //258
		"[ ! ] Schließe die App nicht und unterbreche die Netzwerkverbindung nicht.", //259
		
		" - Ergebnisse werden erwartet -",
		"Abbrechen", //261
		" - Lade eine der unteren Speicherdateien -",
		"Laden",
		"Abbrechen",
		"[ ! ] Derzeitige Daten werden entfernt.", //266
		
		"Daten Erfolgreich Gespeichert.", //267
		"Speichern der Daten fehlgeschlagen.",
		"Daten Erfolgreich Geladen.",
		"Laden der Daten fehlgeschlagen.", //270
		
		
		
		" - Coupon Code Eingeben -",
		"Bestätigen",
		"Abbrechen", //273
		" - Ergebnisse werden erwartet -",
		"Abbrechen", //275
		
		"0,000 Dia Erhalten.", //276
		"0,000 Herz(e) Erhalten.", //277
		"Zwischenliegende Werbung Entfernt.", //278
		"Held ??? Freigeschaltet.", //279
		"Belohnung konnte nicht erhalten werden."
	};
}
