/*
 * Holds the game's Polish text as one fixed sequence of strings. It covers the intro story, skill
 * and hero names, hero ending stories, artifact names and effect descriptions, monster names, menu
 * and battle labels, tutorial hints, sharing, rating and shop prompts, reward notices, and cloud
 * backup and coupon messages. Nothing here looks strings up or formats them, and the class exposes
 * only the static strings array, so any single text is reached by its index. An entry's position
 * is therefore its identity: adding, removing or reordering an entry moves every entry after it.
 */
using UnityEngine;

/// <summary>
/// A plain class with no instance members. All of its content lives in the static field, so no
/// object of it is needed, and it cannot be attached to a GameObject because it does not derive
/// from MonoBehaviour.
/// </summary>
public class Language_9_Polish
{
    /// <summary>
    /// The field is public, static and not readonly, so any code can replace the array or one of
    /// its elements, and every reader sees the change. Many entries are only parts of sentences,
    /// with leading or trailing spaces, " : " or "\n", such as "\npoziom : " and "- ostatni poziom
    /// : ". Some prompts span two consecutive entries, such as "(Nagroda : " followed by "łup)", so
    /// keep those edges when editing. Repeated words such as "Anuluj", "Później" and "Pomiń" each
    /// take their own position. The //0 to //4 marks count tutorial hints from the entry after
    /// "Tutorial"; they are not array indices.
    /// </summary>
    public static string[] strings =
    {
        "Dawno temu, żyła sobie arcymagiczki z magiczną mocą. \n\nOchraniała królestwo wraz ze swoimi 12 apostołami.",
        "Pewnego dnia, po śmierci króla, zniknęli bez śladu, co rozpoczęło niekończącą się wojnę przeciwko potworom.",
        "Legenda głosi, że tylko bohater z artefaktami arcymagiczki i apostołami może zakończyć tę wojnę.",
        "Ludzie czekali na wybrańca z nadzieją, że legenda jest prawdziwa. \n\nPrzez długi czas…",

        "Uzdrawianie",

        "Aura uzdrawiania",

        "Strzał mocy",

        "Błyskawica",

        "Krwawienie",

        "Trucizna",

        "Odbijanie",

        "Ogłuszanie",

        "Blokowanie",

        "Osłona",

        "Ochrona",

        "Łańcuchy",

        "umiejętność : ",

        "\npoziom : ",

        "- ostatni poziom : ",

        "\n\nOsiągnij poziom",

        "z\n",

        "\naby odblokować tego bohatera.",

        "Zadawaj więcej ran : ",

        "Przyjmuj więcej ciosów : ",

        "Częściej zadawaj krytyczne uderzenie : ",

        "Odzyskuj więcej zdrowia po każdej walce : ",

        "łup",

        "łup zdobyty",

        "ZABIŁEŚ BOSSA!",

        "ZGINĄŁEŚ",
        "zdobyłeś łup",


        "Argh! Ostry krzyk demona odbił się echem. I był tam Nowicjusz. \n\nTeraz nie był już Nowicjuszem, ale człowiekiem urodzonym ponownie na końcu długiej walki jako wojownik.",

        "Argh! Ostry krzyk demona odbił się echem. I był tam Bojownik. \n\nDzięki niepowstrzymanej woli walki pozostał na polu bitwy i kontynuował bój. Więcej o nim nie słyszano.",

        "Koniec wojny się zbliżał. Demon upadł, potwory się rozpierzchły. I był tam Wojownik. \n\nWalczył w pierwszej linii i został największym generałem królestwa. Później stoczył wiele bitew ramię w ramię ze swoimi zwolennikami.",

        "Topór bohatera przebił serce demona. Czy to koniec? Barbarzyńca wyszeptał, dysząc ciężko. \n\nPrzybył do tego odległego kraju, aby stoczyć tę walkę. Odszedł ponownie, razem z Łowczynią, aby stoczyć kolejną. ",

        "Koniec wojny się zbliżał. Demon upadł, potwory się rozpierzchły. I był tam Mnich. \n\nLudzie czcili go za to, że własnymi rękami zapewnił bezpieczeństwo królestwu. Od tamtego czasu pozostał w królestwie, aby nauczać.",

        "Pięść bohatera przebiła serce demona. Czy to koniec? Mistrz sztuk walki wyszeptał, dysząc ciężko. \n\nWziął udział w wojnie, aby sprawdzić swoją siłę. Po walce ukrył się przed innymi, aby kontynuować swój trening.",

        "Argh! Ostry krzyk demona odbił się echem. I był tam Czarownik. \n\nPo serii walk był bliżej objawienia Arcymagiczki. Pozostał na polu bitwy, ciągle walcząc.",

        "Koniec wojny się zbliżał. Demon upadł, potwory się rozpierzchły. I był tam Kapłan. \n\nOchronił królestwo swoją świętą mocą. Wielu go czciło, a on pozostał w królestwie, aby im pomagać.",

        "Argh! Ostry krzyk demona odbił się echem. I był tam Czarnoksiężnik. \n\nZwyciężył dzięki ciemnym mocom, przez co ludzie się go bali. Pewnego dnia zaszył się i nigdy więcej nie wrócił.",

        "Koniec wojny się zbliżał. Demon upadł, potwory się rozpierzchły. I była tam Alchemiczka. \n\nOdkryła sekrety świata podczas długiej wojny. Jej ogromna wiedza i mądrość odcisnęły piętno na odbudowie królestwa i świata.",

        "Czar bohatera przebił serce demona. Czy to koniec? Czarodziejka wyszeptała, dysząc ciężko. \n\nWalczyła swoją epicką mocą. Ale pewnego dnia odkryła prawdziwe znaczenie legendy o Arcymagiczce i zniknęła nagle ze swoimi uczniami.",

        "Argh! Ostry krzyk demona odbił się echem. I była tam Łuczniczka. \n\nDługa walka uczyniła ją silniejszą. Pozostała na polu bitwy w poszukiwaniu kolejnych walk.",

        "Argh! Ostry krzyk demona odbił się echem. I była tam Łowczyni. \n\nOkropności wojny wstrząsnęły nią. Niedługo potem wyruszyła z Barbarzyńcą w poszukiwaniu kolejnych ofiar.",

        "Koniec wojny się zbliżał. Demon upadł, potwory się rozpierzchły. I była tam Strażniczka. \n\nWalczyła w pierwszej linii i została największym generałem królestwa. Wraz ze swoimi zwolennikami poszukiwała pozostałych potworów.",

        "Argh! Ostry krzyk demona odbił się echem. I była tam Strzelczyni. \n\nZwyciężyła w wielkich bitwach dzięki swojej umiejętności. Ale pewnego dnia zniknęła. Wieści głoszą, że zmieniła się w zabójczynię.",

        "Miecz bohatera przebił serce demona. Czy to koniec? Zabójczyni wyszeptała, dysząc ciężko. \n\nZaliczała się do najsilniejszych bohaterów podczas wojny. Ale tak, jak szybko się pojawiła, tak szybko zniknęła. Nikt nie znał jej imienia ani nie widział jej twarzy.",

        "Zablokowany",

        "Nowicjusz",

        "Bojownik",

        "Wojownik",

        "Barbarzyńca",

        "Mnich",

        "Mistrz sztuk walki",

        "Czarownik",

        "Kapłan",

        "Czarnoksiężnik",

        "Alchemiczka",

        "Czarodziejka",

        "Łuczniczka",

        "Łowczyni",

        "Strażniczka",

        "Strzelczyni",

        "Zabójczyni",

        "Miecz apostoła",

        "Rękawica apostoła",

        "Zbroja apostoła",

        "Hełm apostoła",

        "Buty apostoła",

        "Miecz Arcymagiczki",

        "Rękawica Arcymagiczki",

        "Zbroja Arcymagiczki",

        "Hełm Arcymagiczki",

        "Buty Arcymagiczki",

        "Serce giganta",

        "Amulet uzdrowienia",

        "Amulet regeneracji",

        "Łamacz stali",

        "Torba chciwości",

        "Skrzynia chciwości",

        "Ząb chimery",

        "Róg chimery",

        "Łapa chimery",

        "Ząb smoka",

        "Róg smoka",

        "Łapa smoka",

        "Pierścień świętości",

        "Pierścień ostrza",

        "Pierścień czasu",

        "Mistyczny zegar",


        "Zadawaj więcej ran zwykłym potworom.",

        "Zwiększ szanse na zadawanie śmiertelnych ran zwykłym potworom.",

        "Odnoś mniejsze rany po atakach zwykłych potworów.",

        "Zwiększ szanse na odparcie ataków zwykłych potworów.",

        "Zwiększ szanse na uniknięcie ataków zwykłych potworów.",

        "Zadawaj więcej ran głównym potworom.",

        "Zwiększ szanse na zadawanie śmiertelnych ran głównym potworom.",

        "Odnoś mniejsze rany po atakach głównych potworów.",

        "Zwiększ szanse na odparcie ataków głównych potworów.",

        "Zwiększ szanse na uniknięcie ataków głównych potworów.",

        "Miej więcej zdrowia, aby przyjąć więcej ciosów.",

        "Odzyskuj więcej zdrowia po każdej walce.",

        "Stale odzyskuj więcej zdrowia.",

        "Ignoruj zmniejszone rany potworów.",

        "Zdobywaj większy łup od zwykłych potworów.",

        "Zdobywaj większy łup od głównych potworów.",


        "Odzyskaj zdrowie poprzez zaatakowanie zwykłych potworów.",

        "Zadawaj rany poprzez odbicie ataków zwykłych potworów.",

        "Zadawaj rany zwykłym potworom przez dłuższy okres.",

        "Odzyskuj więcej zdrowia poprzez atakowanie głównych potworów.",

        "Zadawaj rany poprzez odbicie ataków głównych potworów.",

        "Zadawaj rany głównym potworom przez dłuższy okres.",


        "Odzyskaj zdrowie poprzez wykorzystanie umiejętności.",

        "Zadawaj rany poprzez wykorzystanie umiejętności.",

        "Dłuższy czas trwania efektu.",

        "Ogranicz czas odnowienia umiejętności.",


        "Bestia",

        "Żółw",

        "Ent",

        "Beholder",

        "Golem",

        "Gigant",

        "Wilkołak",

        "Driada",

        "Człowiek-skorpion",

        "Człowiek-jaszczurka",

        "Yeti",

        "Minotaury",

        "Tressym",

        "Wiwern",

        "Owlbear",

        "Gryf",

        "Chimera",

        "Smok",

        "Zombie",

        "Szkielet",

        "Ogar",

        "Rycerz śmierci",

        "Wrath",

        "Demon",

        "Pomiń",

        "Czas bohaterów", // game name

        "Dotknij, aby rozpocząć",

        "Wybór bohatera",
        "Artefakty",
        "Wybierz",
        "Powrót",
        "Lista artefaktów",

        "\n\nPoziom : ",

        "Pokonaj bossów, aby zdobyć nowe artefakty.",

        "Ulepszenie", "Rany", "Zdrowie", "Krytyczny", "Regeneracja",

        "Walka!",
        "Poziom",
        "Ulepszenie",
        "Pauza",
        "Kontynuuj",

        "Poziom",
        "Osiągnięty!",
        "Nowy bohater odblokowany!",
        "Miejsce na artefakt odblokowane!",
        "Wybierz artefakt",
        "Ups! Za mało miejsca…",
        "Wybierz, aby usunąć",
        "Nowy artefakt odblokowany",
        "Artefakt ulepszony",
        "Maksymalna liczba artefaktów!",
        "Pokonaj kolejnego bossa, aby odblokować kolejne miejsce.",
        "Pokonaj bossów, aby odblokować kolejne miejsce.",

        "ZWYCIĘSTWO",
        "OVERKILL",
        "KONTRATAK",
        "GNIEW",

        "łup", "łup : ",

        "Tutorial",
        //0
        "Naciśnij miecz, aby zaatakować.",
        //1
        "Naciśnij góra/dół/lewo, aby zrobić unik.",
        //2
        "Przesuń, aby przeprowadzić kontratak.",
        //3
        "Naciśnij ikonę na dole, aby użyć umiejętności.",
        //4
        "Uważaj! \nBoss może wykonać atak combo.",

        "Podziel się swoim zwycięstwem!",
        "Gratulacje. Pokonałeś bossa. Dlaczego nie pochwalisz się swoim znajomym?\n\n(Nagroda : ", "łup)",
        "Podziel się \nna Facebooku",
        "Podziel się \nna Twitterze",
        "Nie",

        "Podziel się swoim zwycięstwem na Facebooku!",
        "Opublikuj",
        "Nie teraz",
        "- Publikowanie wyniku - ",
        "Logowanie nie powiodło się.",
        "Anulowano.",
        "Opublikowano.",
        "Nie udało się opublikować. ",
        "Trwa przetwarzanie żądania.",
        " - Zaczekaj na opublikowanie -",
        "Pomiń",

        "Właśnie pokonałem bossa! Porywająca gra RPG [Czas bohaterów] ",

        "Podziel się swoim zakupem na Facebooku.",
        "Właśnie kupiłem ", " Klejnoty w [Czasie bohaterów]  - porywającej grze RPG.",

        "Podobało Ci się?",
        "Dziękujemy za grę. Podobała Ci się?\n\n(Nagroda : ", "łup)",
        "Świetna!",
        "Nuda…",

        "Oceń nas",
        "Twoja ocena jest dla nas ważna.",
        "Pomoc",
        "Później",

        "Możesz być silniejszy",
        "Przepraszam… jeśli jesteś odrobinę silniejszy… dlaczego nie kupisz kilku diamentów, aby być o wiele silniejszym?",
        "Przejdź do sklepu",
        "Nie",

        "Pokaż znajomym",
        "Podoba Ci się? Podzielisz się naszą grą z dwoma znajomymi w ciągu 3 dni? \n\n(Nagroda  : ", "łup)",
        "OK",
        "Nie",

        "Transakcja zrealizowana",
        "Podziel się ze znajomymi, otrzymaj 10% dodatkowych diamentów!",
        "Podziel się \nna Facebooku",
        "Później",

        "Potrzebujesz więcej łupów",
        "Zapłać ♦", "zamiast", "łupami.",
        "Potrzebujesz serca",
        "zamiast ♥ 1.",
        "Potrzebujesz więcej miejsca",
        "aby uzyskać dodatkowe miejsce.",
        "Odblokowywanie bohaterów",
        "aby odblokować nowego bohatera.",
        "Zapłać",
        "Później",

        "Niewystarczająca liczba diamentów.",
        "Magiczny sklep",
        "Stos klejnotów", "Torba klejnotów", "Wór klejnotów", "Pudło klejnotów", "Skrzynia klejnotów", "Sala klejnotów",
        "Stos łupów", "Torba łupów", "Skrzynia łupów",
        "Stos serc", "Torba serc", "Skrzynia serc",
        "Zamknij",
        "- Zakup klejnotów usunie reklamy. -",
        "bonus",
        "Nieograniczony",
        "Ten bohater może być odblokowany tylko przy pomocy ♦.",
        "Odblokuj",

        "Darmowa nagroda",
        "Obejrzyj krótki filmik, zdobądź darmowy łup. \n(Na końcu jest niespodzianka!)",
        "Obejrzyj krótki filmik, zdobądź darmowe serce. \n(Tylko jeśli nie ma serca)",
        "Obejrzyj krótki filmik, zdobądź buff. \n(Tylko jeśli nie ma buffa)",
        "Łup", "Serce", "Buff",
        "Później",

        "Otrzymano łup.", "Otrzymano diamenty.", "Otrzymano serce.", "Otrzymano serca.", "Otrzymano buff ranienia.", "Otrzymano buff zdrowia.", "Niespodzianka!",

        "Magiczny sklep",
        "Otrzymaj darmową nagrodę",
        "Wybierz",
        "Usuń",
        "Kontynuuj",

        "Tutoriale",
        "Jak atakować",
        "Jak robić uniki",
        "Jak kontratakować",
        "Jak używać umiejętności",
        "Atak combo",
        "Zamknij",
        "Poddaj walkę",
        "[ ! ]Czas bohaterów możliwy backup w chmurze.\nRób backup regularnie, ciesz się grą bez problemów.",
        "# Łup może być używany tylko przez obecnego bohatera.",
        "# Efekt artefaktu dotyczy wszystkich bohaterów.",
        "Serca pełne, bohaterze. Gotowy do walki!",
        "Gotowy do walki!",
        "Wracaj! Zbliża się walka!",
        "Wracaj, bohaterze!",
        " - Zapisz kopię zapasową danych -",
        "Zapisz",
        "Ładuj",
        "Anuluj",
        "[ ! ] Nie wyłączaj aplikacji ani nie rozłączaj się.",
        "Oczekiwanie na wynik",
        "Anuluj",
        "Ładuj z danych poniżej",
        "Ładuj",
        "Anuluj",
        "[ ! ] Dane lokalne zostaną usunięte.",
        "Zapisywanie danych powiodło się.",
        "Zapisywanie danych nie powiodło się.",
        "Ładowanie danych powiodło się.",
        "Ładowanie danych nie powiodło się.",
        " - Wprowadź numer kuponu -",
        "Potwierdź",
        "Anuluj",
        " - Oczekiwanie na wynik -",
        "Anuluj",
        "Otrzymano 0,000 diamentów.",
        "Otrzymano 0,000 serc(e).",
        "Usunięto reklamę.",
        "Bohater ??? odblokowany.",
        "Nie można przyznać nagrody.",
    };
}
