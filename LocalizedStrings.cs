/// <summary>
///   Stand-in for the server's localized string table, which is not part of this source.
///   Each member returns its own name (e.g. LocalizedString001() returns "LocalizedString001");
///   no wording is made up here.
/// </summary>
internal class LocalizedStrings {

    internal LocalizedStrings() {
    }

    public static string LocalizedString001() { return "LocalizedString001"; }
    public static string LocalizedString002() { return "LocalizedString002"; }
    public static string LocalizedString003() { return "LocalizedString003"; }
    public static string LocalizedString005() { return "LocalizedString005"; }
    public static string LocalizedString006() { return "LocalizedString006"; }
    public static string LocalizedString007() { return "LocalizedString007"; }
    public static string LocalizedString009() { return "LocalizedString009"; }
    public static string LocalizedString010() { return "LocalizedString010"; }
    public static string LocalizedString014() { return "LocalizedString014"; }
    public static string LocalizedString015() { return "LocalizedString015"; }
    public static string LocalizedString016() { return "LocalizedString016"; }
    public static string LocalizedString018() { return "LocalizedString018"; }
    public static string LocalizedString019() { return "LocalizedString019"; }
    public static string LocalizedString022() { return "LocalizedString022"; }
    public static string LocalizedString023() { return "LocalizedString023"; }
    public static string LocalizedString026() { return "LocalizedString026"; }
    public static string LocalizedString028() { return "LocalizedString028"; }
    public static string LocalizedString030() { return "LocalizedString030"; }
    public static string LocalizedString031() { return "LocalizedString031"; }
    public static string LocalizedString032() { return "LocalizedString032"; }
    public static string LocalizedString033() { return "LocalizedString033"; }
    public static string LocalizedString034() { return "LocalizedString034"; }
    public static string LocalizedString035() { return "LocalizedString035"; }
    public static string LocalizedString038() { return "LocalizedString038"; }
    public static string LocalizedString039() { return "LocalizedString039"; }
    public static string LocalizedString040() { return "LocalizedString040"; }
    public static string LocalizedString041() { return "LocalizedString041"; }
    public static string LocalizedString042() { return "LocalizedString042"; }
    public static string LocalizedString043() { return "LocalizedString043"; }
    public static string LocalizedString045() { return "LocalizedString045"; }
    public static string LocalizedString046() { return "LocalizedString046"; }
    public static string LocalizedString048() { return "LocalizedString048"; }
    public static string LocalizedString049() { return "LocalizedString049"; }
    public static string LocalizedString050() { return "LocalizedString050"; }
    public static string LocalizedString051() { return "LocalizedString051"; }
    public static string LocalizedString056() { return "LocalizedString056"; }
    public static string LocalizedString057() { return "LocalizedString057"; }
    public static string LocalizedString060() { return "LocalizedString060"; }
    public static string LocalizedString062() { return "LocalizedString062"; }
    public static string LocalizedString064() { return "LocalizedString064"; }
    public static string LocalizedString066() { return "LocalizedString066"; }
    public static string LocalizedString068() { return "LocalizedString068"; }
    public static string LocalizedString070() { return "LocalizedString070"; }
    public static string LocalizedString071() { return "LocalizedString071"; }
    public static string LocalizedString073() { return "LocalizedString073"; }
    public static string LocalizedString075() { return "LocalizedString075"; }
    public static string LocalizedString076() { return "LocalizedString076"; }
    public static string LocalizedString079() { return "LocalizedString079"; }
    public static string LocalizedString080() { return "LocalizedString080"; }
    public static string LocalizedString083() { return "LocalizedString083"; }
    public static string LocalizedString084() { return "LocalizedString084"; }
    public static string LocalizedString085() { return "LocalizedString085"; }
    public static string LocalizedString086() { return "LocalizedString086"; }
    public static string LocalizedString088() { return "LocalizedString088"; }
    public static string LocalizedString089() { return "LocalizedString089"; }
    public static string LocalizedString101() { return "LocalizedString101"; }
    public static string LocalizedString105() { return "LocalizedString105"; }
    public static string LocalizedString108() { return "LocalizedString108"; }
    public static string LocalizedString113() { return "LocalizedString113"; }
    public static string LocalizedString118() { return "LocalizedString118"; }
    public static string LocalizedString119() { return "LocalizedString119"; }
    public static string LocalizedString120() { return "LocalizedString120"; }
    public static string LocalizedString121() { return "LocalizedString121"; }
    public static string LocalizedString122() { return "LocalizedString122"; }
    public static string LocalizedString123() { return "LocalizedString123"; }
    public static string LocalizedString124() { return "LocalizedString124"; }
    public static string LocalizedString127() { return "LocalizedString127"; }
    public static string LocalizedString129() { return "LocalizedString129"; }
    public static string LocalizedString131() { return "LocalizedString131"; }
    public static string LocalizedString132() { return "LocalizedString132"; }
    public static string LocalizedString133() { return "LocalizedString133"; }
    public static string LocalizedString134() { return "LocalizedString134"; }
    public static string LocalizedString135() { return "LocalizedString135"; }
    public static string LocalizedString136() { return "LocalizedString136"; }
    public static string LocalizedString137() { return "LocalizedString137"; }
    public static string LocalizedString138() { return "LocalizedString138"; }
    public static string LocalizedString140() { return "LocalizedString140"; }
    public static string LocalizedString141() { return "LocalizedString141"; }
    public static string LocalizedString143() { return "LocalizedString143"; }
    public static string LocalizedString144() { return "LocalizedString144"; }
    public static string LocalizedString145() { return "LocalizedString145"; }
    public static string LocalizedString146() { return "LocalizedString146"; }
    public static string LocalizedString149() { return "LocalizedString149"; }
    public static string LocalizedString150() { return "LocalizedString150"; }
    public static string LocalizedString151() { return "LocalizedString151"; }
    public static string LocalizedString152() { return "LocalizedString152"; }
    public static string LocalizedString157() { return "LocalizedString157"; }
    public static string LocalizedString158() { return "LocalizedString158"; }
    public static string LocalizedString160() { return "LocalizedString160"; }
    public static string LocalizedString162() { return "LocalizedString162"; }
    public static string LocalizedString163() { return "LocalizedString163"; }
    public static string LocalizedString165() { return "LocalizedString165"; }
    public static string LocalizedString166() { return "LocalizedString166"; }
    public static string LocalizedString167() { return "LocalizedString167"; }
    public static string LocalizedString169() { return "LocalizedString169"; }
    public static string LocalizedString172() { return "LocalizedString172"; }
    public static string LocalizedString173() { return "LocalizedString173"; }
    public static string LocalizedString174() { return "LocalizedString174"; }
    public static string LocalizedString175() { return "LocalizedString175"; }
    public static string LocalizedString176() { return "LocalizedString176"; }
    public static string LocalizedString177() { return "LocalizedString177"; }
}
