/*
 * Holds the picture book's localized text as public static lookup tables: story pages keyed by
 * character and then language code, a per-language glossary of subjects, and per-language arrays
 * for the credits page and the augmented reality instructions page. The getters read these tables
 * through chained indexers. Two of them turn any failed lookup into a private marker string, while
 * the subject lister lets lookup exceptions escape. All state is static and initialized with the
 * class, so no setup call or call order is needed. Because the tables are public and mutable, a
 * change made by any caller is seen by every other reader.
 */
using System.Collections.Generic;

/// <summary>
/// Every member is static, so the class carries no instance state and every caller shares the same
/// tables. Language codes are the short keys "en" and "pt", and all lookups use the dictionaries'
/// default comparer, which is case-sensitive: "EN" or "Meera" would not match. The class offers no
/// getter for the credits or experience arrays, so code that indexes those public fields with an
/// absent language gets a KeyNotFoundException instead of the missing marker. Adding a language
/// means adding a matching key to every table, or lookups for that language fail in the tables that
/// lack it.
/// </summary>
public class Story {

	/*
	 * Class to store the book's story script, and automatically
	 * retrieve it from a given character and language.
	 */

	const string missing = "!!--MISSING--!!";

	/// <summary>
	/// Story text indexed as content[character][language][page], where character is the lowercase
	/// key "meera" or "rajesh" and page is a zero-based index into the language's array. Each shown
	/// array holds eleven entries, so valid pages run from 0 to 10, and both languages of a
	/// character keep the same page order, so a page index refers to the same scene in each. For
	/// example, content["rajesh"]["pt"][4] is the river-bank rest scene. Entries embed \r\n line
	/// breaks and &lt;i&gt; tags, which the getter returns unchanged, so whatever displays them
	/// must handle both. Adding a page to one language array but not the other makes that page
	/// index valid in one language and a missing-marker result in the other.
	/// </summary>
	public static Dictionary<string, Dictionary<string, string[]>> content = new Dictionary<string, Dictionary<string, string[]>>(){
		{
			"meera", new Dictionary<string, string[]>(){
				{
					"en", new string[] {
                        "Meera was the youngest daughter of a big family\r\nof snake charmers. Since she was little,\r\nshe wanted to follow in her ancestors’ footsteps\r\nand dreamt of being the best snake charmer in all India!",
                        "On her birthday, Meera received a wonderful present.\r\nIt was a <i>pungi</i>, a beautiful handmade Indian flute!\r\nMeera knew that this present could make her dream come true.",
                        "Meera got so good at playing the pungi\r\nthat she could easily charm not only snakes\r\nbut any living being that listened to her song. \r\nWhen she played her pungi, everyone started dancing.",
                        "All over India, people talked about Meera being\r\nthe greatest snake charmer ever!\r\nBut there was one terrible snake, Kalya, which nobody dared to face.\r\nBrave Meera decided to take on the challenge!",
                        "Halfway on her journey,\r\nMeera stopped to rest on a river bank\r\nand played a beautiful melody.",
                        "Suddenly, Meera noticed something in the water!\r\nWhen it got closer, Meera was surprised!",
                        "Hati, the elephant, liked Meera’s music and they became friends.\r\nTogether they crossed rivers, mountains, deserts and woods,\r\nuntil they got to the unwelcoming place\r\nwhere the terrible snake lived.",
                        "Meera looked around and there! She saw Kalya,\r\nthe giant snake. She gathered all her courage,\r\ntook a deep breath and started playing her pungi.",
                        "But the melodies wouldn’t charm Kalya. Meera was in danger!\r\nHati came to help and offered her a magical pair of shoes\r\nthat had once belonged to an old shaman.",
                        "As soon as Meera put the shoes on, she started floating\r\nand danced in the most graceful way.\r\nMeera’s movements enticed Kalya to finally dance!\r\nHati joined them and together they had a fun time.",
                        "Meera realized that music and dance\r\ncan turn the most feared enemies into friends."}
				},
				{
					"pt", new string[] {
                        "Meera era a filha mais nova de uma grande família\r\nde encantadores de serpentes. Desde pequena,\r\nsonhava seguir a tradição da família\r\ne tornar-se a maior encantadora de serpentes da Índia!",
                        "No seu aniversário, Meera recebeu uma bela caixinha.\r\nLá dentro estava um <i>pungi</i>, uma linda flauta indiana!\r\nMeera percebeu que, com ele, poderia realizar o seu sonho.",
                        "Meera aprendeu a tocar pungi tão bem que facilmente encantava,\r\nnão só as serpentes, como qualquer outro ser que a ouvisse.\r\nQuando tocava, todos começavam a dançar.",
                        "Meera tornou-se a mais famosa encantadora de serpentes da Índia!\r\nMas havia uma terrível serpente, Kalya, que ninguém ousava encantar.\r\nA corajosa Meera decidiu enfrentar a serpente e partiu para a encontrar.",
                        "Durante a viagem,\r\nMeera parou para descansar nas margens\r\nde um rio e tocou uma bela melodia.",
                        "De repente, Meera viu algo a emergir da água!\r\nQuando se aproximou, Meera ficou surpreendida!",
                        "O elefante Hati gostou da música de Meera e tornaram-se amigos.\r\nJuntos cruzaram rios, montanhas, desertos e florestas,\r\naté chegarem ao lugar inóspito\r\nonde vivia a assustadora serpente.",
                        "Finalmente, Meera avistou a grande Kalya!\r\nReunindo toda a sua coragem,\r\ncomeçou a tocar o pungi.",
                        "Mas as melodias não tinham efeito sobre a serpente. Meera corria perigo!\r\nHati veio em sua ajuda e ofereceu-lhe um par de sapatos mágicos\r\nque outrora tinham pertencido a um velho xamã.",
                        "Assim que Meera calçou os sapatos, começou a flutuar,\r\ndançando graciosamente.\r\nOs seus movimentos encantaram Kalya, que também começou a dançar!\r\nHati juntou-se a eles e divertiram-se muito.",
                        "Meera percebeu que a música e a dança podem transformar\r\nos mais temidos inimigos em amigos."}
				}
			}
		},
		{
			"rajesh", new Dictionary<string, string[]>(){
				{
					"en", new string[] {
						"Rajesh was the youngest son of a big family\r\nof snake charmers. Since he was little,\r\nhe wanted to follow in his ancestors’ footsteps and\r\ndreamt of being the best snake charmer in all India!",
                        "On his birthday, Rajesh received a wonderful present.\r\nIt was a <i>pungi</i>, a beautiful handmade Indian flute!\r\nRajesh knew that this present could make his dream come true.",
                        "Rajesh got so good at playing the pungi\r\nthat he could easily charm not only snakes\r\nbut any living being that listened to his song.\r\nWhen he played his pungi, everyone started dancing.",
                        "All over India, people talked about Rajesh being\r\nthe greatest snake charmer ever!\r\nBut there was one terrible snake, Kalya, which nobody dared to face.\r\nBrave Rajesh decided to take on the challenge!",
                        "Halfway on his journey,\r\nRajesh stopped to rest on a river bank\r\nand played a beautiful melody.",
                        "Suddenly, Rajesh noticed something in the water!\r\nWhen it got closer, Rajesh was surprised!",
                        "Hati, the elephant, liked Rajesh’s music and they became friends.\r\nTogether they crossed rivers, mountains, deserts and woods,\r\nuntil they got to the unwelcoming place\r\nwhere the terrible snake lived.",
                        "Rajesh looked around and there! He saw Kalya,\r\nthe giant snake. He gathered all his courage,\r\ntook a deep breath and started playing his pungi.",
                        "But the melodies wouldn’t charm Kalya. Rajesh was in danger!\r\nHati came to help and offered him a magical pair of shoes\r\nthat had once belonged to an old shaman.",
                        "As soon as Rajesh put the shoes on, he started floating\r\nand danced in the most graceful way.\r\nRajesh’s movements enticed Kalya to finally dance!\r\nHati joined them and together they had a fun time.",
                        "Rajesh realized that music and dance\r\ncan turn the most feared enemies into friends."}
				},
				{
					"pt", new string[] {
                        "Rajesh era o filho mais novo de uma grande família\r\nde encantadores de serpentes. Desde pequeno,\r\nsonhava seguir a tradição da família\r\ne tornar-se o maior encantador de serpentes da Índia!",
                        "No seu aniversário, Rajesh recebeu uma bela caixinha.\r\nLá dentro estava um <i>pungi</i>, uma linda flauta indiana!\r\nRajesh percebeu que, com ele, poderia realizar o seu sonho.",
                        "Rajesh aprendeu a tocar pungi tão bem que facilmente encantava,\r\nnão só as serpentes, como qualquer outro ser que o ouvisse.\r\nQuando tocava, todos começavam a dançar.",
                        "Rajesh tornou-se o mais famoso encantador de serpentes da Índia!\r\nMas havia uma terrível serpente, Kalya, que ninguém ousava encantar.\r\nO corajoso Rajesh decidiu enfrentar a serpente e partiu para a encontrar.",
                        "Durante a viagem,\r\nRajesh parou para descansar nas margens\r\nde um rio e tocou uma bela melodia.",
                        "De repente, Rajesh viu algo a emergir da água!\r\nQuando se aproximou, Rajesh ficou surpreendido!",
                        "O elefante Hati gostou da música de Rajesh e tornaram-se amigos.\r\nJuntos cruzaram rios, montanhas, desertos e florestas,\r\naté chegarem ao lugar inóspito\r\nonde vivia a assustadora serpente.",
                        "Finalmente, Rajesh avistou a grande Kalya!\r\nReunindo toda a sua coragem,\r\ncomeçou a tocar o pungi.",
                        "Mas as melodias não tinham efeito sobre a serpente. Rajesh corria perigo!\r\nHati veio em sua ajuda e ofereceu-lhe um par de sapatos mágicos que\r\noutrora tinham pertencido a um velho xamã.",
                        "Assim que Rajesh calçou os sapatos, começou a flutuar,\r\ndançando graciosamente.\r\nOs seus movimentos encantaram Kalya, que também começou a dançar!\r\nHati juntou-se a eles e divertiram-se muito.",
                        "Rajesh percebeu que a música e a dança podem transformar\r\nos mais temidos inimigos em amigos."}
				}
			}
		}
	};

	/*
	 * Static dictionary to store the subjects covered by the book and their
	 * respective descriptions, for each supported language.
	 */
	public static Dictionary<string, Dictionary<string, string>> dictionary = new Dictionary<string, Dictionary<string, string>>(){
		{
			"en", new Dictionary<string, string>() {
				{ "Snake charmer", "A snake charmer is a person that seems to control the movements of snakes by playing music." },
                { "India", "India is located in southern Asia and is one of the most populous countries in the world. Its capital city is New Delhi and the official languages are Hindi and English." },
                { "Pungi", "A pungi is a Hindu reed pipe that is used by snake charmers to control the snakes' movements." },
                { "Shaman", "In some religions, a shaman is a person who is regarded as magical and spiritual. They perform healing and divination rituals." }
            }
		},
		{
			"pt", new Dictionary<string, string>() {
                { "Encantador de serpentes", "Um encantador de serpentes é uma pessoa que parece controlar os movimentos das serpentes tocando música." },
                { "Índia", "A Índia, que fica no sul da Ásia, é um dos países mais populosos do mundo. A sua capital é Nova Deli e as suas línguas oficiais são o hindi e o inglês." },
                { "Pungi", "O pungi é uma flauta indiana usada por encantadores de serpentes para controlar os movimentos das serpentes." },
                { "Xamã", "Em certas religiões, um xamã é uma pessoa que é considerada como tendo poderes especiais, que usa para curar doenças e adivinhar o futuro." }
            }
		}
	};

	/*
	 * Static dictionary to store the last page of the book with credits.
	 */
	public static Dictionary<string, string[]> credits = new Dictionary<string, string[]>(){
		{
			"en", new string[] {
                "This app was developed by the Belviren Team.\r\nLearn more about our project at <color=#F15C56><b>belviren.example</b></color>",
                "Helena Duarte - Project Coordinator\r\nRita Lobo - Illustrator\r\nTeresa Mota - Animator\r\nRui Carvalho - Programmer\r\nPedro Antunes - Interaction Designer\r\nTomás Duarte - Sound Designer\r\nLuís Pinto - Consultant\r\nInês Barros - Narrator\r\nNuno Freitas - Narrator\r\nSofia Lima - Voices\r\nSpecial thanks to Bruno Teixeira",
                "Pungi Music:"}
		},
		{
			"pt", new string[] {
                "Este livro foi desenvolvido pela equipa Belviren.\r\nSabe mais sobre o nosso projeto em <color=#F15C56><b>belviren.example</b></color>",
                "Helena Duarte - Coordenadora do Projeto\r\nRita Lobo - Ilustradora\r\nTeresa Mota - Animadora\r\nRui Carvalho - Programador\r\nPedro Antunes - Designer de Interação\r\nTomás Duarte - Designer de Som\r\nLuís Pinto - Consultor\r\nInês Barros - Narradora\r\nNuno Freitas - Narrador\r\nSofia Lima - Vozes\r\nAgradecimentos especiais a Bruno Teixeira",
                "Música de Pungi:"}
		}
	};

	/*
	 * Static dictionary to store the instructions page of the AR experience.
	 */
	public static Dictionary<string, string[]> experience = new Dictionary<string, string[]>(){
		{
			"en", new string[] {
                "The Belviren Augmented Reality Experience",
                "First, you need to print the AR markers.",
                "Once your markers are ready, you can place them\r\nin front of your device’s camera and click the play\r\nbutton to start the experience.",
				"Augmented Reality",
                "Before launching the experience, we would like to encourage parental supervision for underaged children using this app, as well as gently remind the user to be aware of physical hazards in the real world."}
		},
		{
			"pt", new string[] {
                "Experiência Belviren de Realidade Aumentada",
                "Primeiro, imprime os marcadores de RA.",
                "Quando tiveres os marcadores prontos,\r\ncoloca-os à frente da câmara do teu dispositivo e\r\nclica no botão abaixo para começar a experiência.",
				"Realidade Aumentada",
                "Antes de iniciar a experiência, gostaríamos de lembrar a importância da supervisão parental de crianças menores de idade que possam utilizar esta app. Aconselhamos o utilizador a manter-se consciente do que o rodeia, durante a utilização desta funcionalidade."}
		}
	};

	/*
	 * Gets a given page of the book's story script, given a certain
	 * character (Meera or Rajesh), language and page number.
	 */
	public static string getStory(string character, string language, int page) {
		// The three indexers can fail in different ways: an unknown character or language raises
		// KeyNotFoundException, a null key raises ArgumentNullException, and a page below 0 or
		// above the array's last index raises IndexOutOfRangeException. The bare catch maps all of
		// these to the missing marker instead of throwing. For example, getStory("meera", "en",
		// 11) and getStory("Meera", "en", 0) both return the marker, because eleven pages end at
		// index 10 and keys are case-sensitive. The marker constant is private, so a caller that
		// wants to detect a failed lookup must compare against the same literal text. Without the
		// catch, any of these bad arguments would throw straight to the caller.
		try { return Story.content [character] [language] [page]; }
		catch { return Story.missing; }
	}

	/*
	 * Lists all subjects in the notebook's dictionary page, given a language,
	 * as subjects may vary between different languages.
	 */
	public static List<string> listSubjects(string language) {
		// Unlike the other getters, this one has no try/catch. An unknown language therefore
		// throws KeyNotFoundException, and a null language throws ArgumentNullException, instead
		// of yielding the marker. The result is a new List filled from the key collection, so
		// callers can sort or edit it without touching the shared dictionary. The order comes from
		// enumerating the dictionary's keys, and nothing here sorts it. The keys are the localized
		// display names themselves, so listSubjects("pt") yields "Encantador de serpentes",
		// "Índia", "Pungi" and "Xamã" rather than translations of a shared identifier.
		return new List<string>(Story.dictionary[language].Keys);
	}

	/*
	 * Gets the correct dictionary description, given the wanted language and subject.
	 */
	public static string getDescription(string language, string subject) {
		// The subject must be the localized key for the same language, which is why names from
		// listSubjects(language) feed straight into this call. For example, getDescription("pt",
		// "Xamã") returns the Portuguese definition, while getDescription("en", "Xamã") returns
		// the missing marker because the English table uses "Shaman". Only "Pungi" is spelled the
		// same in both tables, so it is the one subject that resolves under either language. Any
		// lookup exception, including an unknown language or a null argument, is caught and mapped
		// to the marker, matching getStory's behaviour.
		try { return Story.dictionary[language][subject]; }
		catch { return Story.missing; }
	}

}
