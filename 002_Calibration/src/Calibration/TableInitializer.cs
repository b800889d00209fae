/*
 * Gathers a fixed set of 32-bit unsigned integer arrays into one sealed, internal type so that
 * code in the same assembly can reach each array by field name. The declaration holds two private
 * byte fields and 410 readonly uint[] fields, and nothing else. Because every array field is
 * readonly, its reference can be set only by a field initializer or a constructor of this class,
 * and it stays fixed after construction. The elements of each array are still writable by any code
 * in the assembly that reads the field.
 */
namespace Calibration
{
    internal sealed partial class TableInitializer
    {
        /// <summary>
        /// Private byte field that starts at zero when an instance is created, as every byte field
        /// does. Only members of this class can read or change it, and it does not affect any of
        /// the uint[] fields declared below.
        /// </summary>
        private byte _reserved1;

        /// <summary>
        /// Second private byte, with the same zero starting value and the same private access as
        /// the field above. Being a plain field rather than readonly, it can be reassigned at any
        /// time by code inside the class, not only during construction.
        /// </summary>
        private byte _reserved2;

        /// <summary>
        /// First of the readonly uint[] fields, which run in numbered order through Table410 with
        /// two differently named entries. Readonly protects only the reference. A statement such as
        /// Table001[0] = 5 compiles anywhere in the assembly and changes the shared array for every
        /// reader. Assigning Table001 itself outside a constructor of this class fails to compile.
        /// </summary>
        internal readonly uint[] Table001;

        /// <summary>
        /// Each table is a separate instance field, not an element of an array of arrays. Code
        /// cannot loop over the tables by index; it must name each field. Adding a table therefore
        /// means declaring a new field and updating every place that uses the set by name.
        /// </summary>
        internal readonly uint[] Table002;

        /// <summary>
        /// Every instance of this class carries its own copy of all 410 references. On a 64-bit
        /// runtime a reference takes 8 bytes, so the array fields alone add 410 × 8 = 3280 bytes to
        /// each object before the arrays themselves are counted. On a 32-bit runtime the figure is
        /// 410 × 4 = 1640 bytes.
        /// </summary>
        internal readonly uint[] Table003;

        internal readonly uint[] Table004;

        internal readonly uint[] Table005;

        internal readonly uint[] Table006;

        internal readonly uint[] Table007;

        internal readonly uint[] Table008;

        internal readonly uint[] Table009;

        internal readonly uint[] Table010;

        internal readonly uint[] Table011;

        internal readonly uint[] Table012;

        internal readonly uint[] Table013;

        internal readonly uint[] Table014;

        internal readonly uint[] Table015;

        internal readonly uint[] Table016;

        internal readonly uint[] Table017;

        internal readonly uint[] Table018;

        internal readonly uint[] Table019;

        internal readonly uint[] Table020;

        internal readonly uint[] Table021;

        internal readonly uint[] Table022;

        internal readonly uint[] Table023;

        internal readonly uint[] Table024;

        internal readonly uint[] Table025;

        internal readonly uint[] Table026;

        internal readonly uint[] Table027;

        internal readonly uint[] Table028;

        internal readonly uint[] Table029;

        internal readonly uint[] Table030;

        internal readonly uint[] Table031;

        internal readonly uint[] Table032;

        internal readonly uint[] Table033;

        internal readonly uint[] Table034;

        internal readonly uint[] Table035;

        internal readonly uint[] Table036;

        internal readonly uint[] Table037;

        internal readonly uint[] Table038;

        internal readonly uint[] Table039;

        internal readonly uint[] Table040;

        internal readonly uint[] Table041;

        internal readonly uint[] Table042;

        internal readonly uint[] Table043;

        internal readonly uint[] Table044;

        internal readonly uint[] Table045;

        internal readonly uint[] Table046;

        internal readonly uint[] Table047;

        internal readonly uint[] Table048;

        internal readonly uint[] Table049;

        internal readonly uint[] Table050;

        internal readonly uint[] Table051;

        internal readonly uint[] Table052;

        internal readonly uint[] Table053;

        internal readonly uint[] Table054;

        internal readonly uint[] Table055;

        internal readonly uint[] Table056;

        internal readonly uint[] Table057;

        internal readonly uint[] Table058;

        internal readonly uint[] Table059;

        internal readonly uint[] Table060;

        internal readonly uint[] Table061;

        internal readonly uint[] Table062;

        internal readonly uint[] Table063;

        internal readonly uint[] Table064;

        internal readonly uint[] Table065;

        internal readonly uint[] Table066;

        internal readonly uint[] Table067;

        internal readonly uint[] Table068;

        internal readonly uint[] Table069;

        internal readonly uint[] Table070;

        internal readonly uint[] Table071;

        internal readonly uint[] Table072;

        internal readonly uint[] Table073;

        internal readonly uint[] Table074;

        internal readonly uint[] Table075;

        internal readonly uint[] Table076;

        internal readonly uint[] Table077;

        internal readonly uint[] Table078;

        internal readonly uint[] Table079;

        internal readonly uint[] Table080;

        internal readonly uint[] Table081;

        internal readonly uint[] Table082;

        internal readonly uint[] Table083;

        internal readonly uint[] Table084;

        internal readonly uint[] Table085;

        internal readonly uint[] Table086;

        internal readonly uint[] Table087;

        internal readonly uint[] Table088;

        internal readonly uint[] Table089;

        internal readonly uint[] Table090;

        internal readonly uint[] Table091;

        internal readonly uint[] Table092;

        internal readonly uint[] Table093;

        internal readonly uint[] Table094;

        internal readonly uint[] Table095;

        internal readonly uint[] Table096;

        internal readonly uint[] Table097;

        internal readonly uint[] Table098;

        internal readonly uint[] Table099;

        internal readonly uint[] Table100;

        internal readonly uint[] Table101;

        internal readonly uint[] Table102;

        internal readonly uint[] Table103;

        internal readonly uint[] Table104;

        internal readonly uint[] Table105;

        internal readonly uint[] Table106;

        internal readonly uint[] Table107;

        internal readonly uint[] Table108;

        internal readonly uint[] Table109;

        /// <summary>
        /// Table228 is the last numbered field before the one named simply Table. Code that builds
        /// field names from numbers, for example through reflection with the pattern Table + three
        /// digits, will not find a Table229 in this declaration.
        /// </summary>
        internal readonly uint[] Table110;

        internal readonly uint[] Table111;

        internal readonly uint[] Table112;

        internal readonly uint[] Table113;

        internal readonly uint[] Table114;

        internal readonly uint[] Table115;

        internal readonly uint[] Table116;

        internal readonly uint[] Table117;

        internal readonly uint[] Table118;

        internal readonly uint[] Table119;

        internal readonly uint[] Table120;

        internal readonly uint[] Table121;

        internal readonly uint[] Table122;

        internal readonly uint[] Table123;

        internal readonly uint[] Table124;

        internal readonly uint[] Table125;

        internal readonly uint[] Table126;

        internal readonly uint[] Table127;

        internal readonly uint[] Table128;

        internal readonly uint[] Table129;

        internal readonly uint[] Table130;

        internal readonly uint[] Table131;

        internal readonly uint[] Table132;

        internal readonly uint[] Table133;

        internal readonly uint[] Table134;

        internal readonly uint[] Table135;

        internal readonly uint[] Table136;

        internal readonly uint[] Table137;

        internal readonly uint[] Table138;

        internal readonly uint[] Table139;

        internal readonly uint[] Table140;

        internal readonly uint[] Table141;

        internal readonly uint[] Table142;

        internal readonly uint[] Table143;

        internal readonly uint[] Table144;

        internal readonly uint[] Table145;

        internal readonly uint[] Table146;

        internal readonly uint[] Table147;

        internal readonly uint[] Table148;

        internal readonly uint[] Table149;

        internal readonly uint[] Table150;

        internal readonly uint[] Table151;

        internal readonly uint[] Table152;

        internal readonly uint[] Table153;

        internal readonly uint[] Table154;

        internal readonly uint[] Table155;

        internal readonly uint[] Table156;

        internal readonly uint[] Table157;

        internal readonly uint[] Table158;

        internal readonly uint[] Table159;

        internal readonly uint[] Table160;

        internal readonly uint[] Table161;

        internal readonly uint[] Table162;

        internal readonly uint[] Table163;

        internal readonly uint[] Table164;

        internal readonly uint[] Table165;

        internal readonly uint[] Table166;

        internal readonly uint[] Table167;

        internal readonly uint[] Table168;

        internal readonly uint[] Table169;

        internal readonly uint[] Table170;

        internal readonly uint[] Table171;

        internal readonly uint[] Table172;

        internal readonly uint[] Table173;

        internal readonly uint[] Table174;

        internal readonly uint[] Table175;

        internal readonly uint[] Table176;

        internal readonly uint[] Table177;

        internal readonly uint[] Table178;

        internal readonly uint[] Table179;

        internal readonly uint[] Table180;

        internal readonly uint[] Table181;

        internal readonly uint[] Table182;

        internal readonly uint[] Table183;

        internal readonly uint[] Table184;

        internal readonly uint[] Table185;

        internal readonly uint[] Table186;

        internal readonly uint[] Table187;

        internal readonly uint[] Table188;

        internal readonly uint[] Table189;

        internal readonly uint[] Table190;

        internal readonly uint[] Table191;

        internal readonly uint[] Table192;

        internal readonly uint[] Table193;

        internal readonly uint[] Table194;

        internal readonly uint[] Table195;

        internal readonly uint[] Table196;

        internal readonly uint[] Table197;

        internal readonly uint[] Table198;

        internal readonly uint[] Table199;

        internal readonly uint[] Table200;

        internal readonly uint[] Table201;

        internal readonly uint[] Table202;

        internal readonly uint[] Table203;

        internal readonly uint[] Table204;

        internal readonly uint[] Table205;

        internal readonly uint[] Table206;

        internal readonly uint[] Table207;

        internal readonly uint[] Table208;

        internal readonly uint[] Table209;

        internal readonly uint[] Table210;

        internal readonly uint[] Table211;

        internal readonly uint[] Table212;

        internal readonly uint[] Table213;

        internal readonly uint[] Table214;

        internal readonly uint[] Table215;

        internal readonly uint[] Table216;

        internal readonly uint[] Table217;

        internal readonly uint[] Table218;

        internal readonly uint[] Table219;

        internal readonly uint[] Table220;

        internal readonly uint[] Table221;

        internal readonly uint[] Table222;

        internal readonly uint[] Table223;

        internal readonly uint[] Table224;

        internal readonly uint[] Table225;

        internal readonly uint[] Table226;

        internal readonly uint[] Table227;

        internal readonly uint[] Table228;

        /// <summary>
        /// This field is named Table with no number, and it sits in declaration order between
        /// Table228 and Table230. It has the same type, access and readonly rule as its neighbours.
        /// Any code that refers to the table in this position must use the name Table.
        /// </summary>
        internal readonly uint[] Table;

        /// <summary>
        /// Numbering resumes at Table230 and continues unbroken up to Table301.
        /// </summary>
        internal readonly uint[] Table230;

        internal readonly uint[] Table231;

        internal readonly uint[] Table232;

        internal readonly uint[] Table233;

        internal readonly uint[] Table234;

        internal readonly uint[] Table235;

        internal readonly uint[] Table236;

        internal readonly uint[] Table237;

        internal readonly uint[] Table238;

        internal readonly uint[] Table239;

        internal readonly uint[] Table240;

        internal readonly uint[] Table241;

        internal readonly uint[] Table242;

        internal readonly uint[] Table243;

        internal readonly uint[] Table244;

        internal readonly uint[] Table245;

        internal readonly uint[] Table246;

        internal readonly uint[] Table247;

        internal readonly uint[] Table248;

        internal readonly uint[] Table249;

        internal readonly uint[] Table250;

        internal readonly uint[] Table251;

        internal readonly uint[] Table252;

        internal readonly uint[] Table253;

        internal readonly uint[] Table254;

        internal readonly uint[] Table255;

        internal readonly uint[] Table256;

        internal readonly uint[] Table257;

        internal readonly uint[] Table258;

        internal readonly uint[] Table259;

        internal readonly uint[] Table260;

        internal readonly uint[] Table261;

        internal readonly uint[] Table262;

        internal readonly uint[] Table263;

        internal readonly uint[] Table264;

        internal readonly uint[] Table265;

        internal readonly uint[] Table266;

        internal readonly uint[] Table267;

        internal readonly uint[] Table268;

        internal readonly uint[] Table269;

        internal readonly uint[] Table270;

        internal readonly uint[] Table271;

        internal readonly uint[] Table272;

        internal readonly uint[] Table273;

        internal readonly uint[] Table274;

        internal readonly uint[] Table275;

        internal readonly uint[] Table276;

        internal readonly uint[] Table277;

        internal readonly uint[] Table278;

        internal readonly uint[] Table279;

        internal readonly uint[] Table280;

        internal readonly uint[] Table281;

        internal readonly uint[] Table282;

        internal readonly uint[] Table283;

        internal readonly uint[] Table284;

        internal readonly uint[] Table285;

        internal readonly uint[] Table286;

        internal readonly uint[] Table287;

        internal readonly uint[] Table288;

        internal readonly uint[] Table289;

        internal readonly uint[] Table290;

        internal readonly uint[] Table291;

        internal readonly uint[] Table292;

        internal readonly uint[] Table293;

        internal readonly uint[] Table294;

        internal readonly uint[] Table295;

        internal readonly uint[] Table296;

        internal readonly uint[] Table297;

        internal readonly uint[] Table298;

        internal readonly uint[] Table299;

        internal readonly uint[] Table300;

        internal readonly uint[] Table301;

        /// <summary>
        /// This field is named Values and sits in declaration order between Table301 and Table303.
        /// Like Table, it breaks the numbered naming, so a search for Table302 finds nothing. Its
        /// type and access match every other array field.
        /// </summary>
        internal readonly uint[] Values;

        /// <summary>
        /// Numbering resumes at Table303 and continues unbroken from here to Table410.
        /// </summary>
        internal readonly uint[] Table303;

        internal readonly uint[] Table304;

        internal readonly uint[] Table305;

        internal readonly uint[] Table306;

        internal readonly uint[] Table307;

        internal readonly uint[] Table308;

        internal readonly uint[] Table309;

        internal readonly uint[] Table310;

        internal readonly uint[] Table311;

        internal readonly uint[] Table312;

        internal readonly uint[] Table313;

        internal readonly uint[] Table314;

        internal readonly uint[] Table315;

        internal readonly uint[] Table316;

        internal readonly uint[] Table317;

        internal readonly uint[] Table318;

        internal readonly uint[] Table319;

        internal readonly uint[] Table320;

        internal readonly uint[] Table321;

        internal readonly uint[] Table322;

        internal readonly uint[] Table323;

        internal readonly uint[] Table324;

        internal readonly uint[] Table325;

        internal readonly uint[] Table326;

        internal readonly uint[] Table327;

        internal readonly uint[] Table328;

        internal readonly uint[] Table329;

        internal readonly uint[] Table330;

        internal readonly uint[] Table331;

        internal readonly uint[] Table332;

        internal readonly uint[] Table333;

        internal readonly uint[] Table334;

        internal readonly uint[] Table335;

        internal readonly uint[] Table336;

        internal readonly uint[] Table337;

        internal readonly uint[] Table338;

        internal readonly uint[] Table339;

        internal readonly uint[] Table340;

        internal readonly uint[] Table341;

        internal readonly uint[] Table342;

        internal readonly uint[] Table343;

        internal readonly uint[] Table344;

        internal readonly uint[] Table345;

        /// <summary>
        /// Internal access means any type in the same assembly can read these fields directly, with
        /// no accessor in between. Renaming or removing one breaks compilation at every use site in
        /// the assembly, and it can also break code that looks the field up by name at run time.
        /// </summary>
        internal readonly uint[] Table346;

        internal readonly uint[] Table347;

        internal readonly uint[] Table348;

        internal readonly uint[] Table349;

        internal readonly uint[] Table350;

        internal readonly uint[] Table351;

        internal readonly uint[] Table352;

        internal readonly uint[] Table353;

        internal readonly uint[] Table354;

        internal readonly uint[] Table355;

        internal readonly uint[] Table356;

        internal readonly uint[] Table357;

        internal readonly uint[] Table358;

        internal readonly uint[] Table359;

        internal readonly uint[] Table360;

        internal readonly uint[] Table361;

        internal readonly uint[] Table362;

        internal readonly uint[] Table363;

        internal readonly uint[] Table364;

        internal readonly uint[] Table365;

        internal readonly uint[] Table366;

        internal readonly uint[] Table367;

        internal readonly uint[] Table368;

        internal readonly uint[] Table369;

        internal readonly uint[] Table370;

        internal readonly uint[] Table371;

        internal readonly uint[] Table372;

        internal readonly uint[] Table373;

        internal readonly uint[] Table374;

        internal readonly uint[] Table375;

        internal readonly uint[] Table376;

        internal readonly uint[] Table377;

        internal readonly uint[] Table378;

        internal readonly uint[] Table379;

        internal readonly uint[] Table380;

        internal readonly uint[] Table381;

        internal readonly uint[] Table382;

        internal readonly uint[] Table383;

        internal readonly uint[] Table384;

        internal readonly uint[] Table385;

        internal readonly uint[] Table386;

        internal readonly uint[] Table387;

        internal readonly uint[] Table388;

        internal readonly uint[] Table389;

        internal readonly uint[] Table390;

        internal readonly uint[] Table391;

        internal readonly uint[] Table392;

        internal readonly uint[] Table393;

        internal readonly uint[] Table394;

        internal readonly uint[] Table395;

        internal readonly uint[] Table396;

        internal readonly uint[] Table397;

        internal readonly uint[] Table398;

        internal readonly uint[] Table399;

        internal readonly uint[] Table400;

        internal readonly uint[] Table401;

        internal readonly uint[] Table402;

        internal readonly uint[] Table403;

        internal readonly uint[] Table404;

        internal readonly uint[] Table405;

        internal readonly uint[] Table406;

        internal readonly uint[] Table407;

        internal readonly uint[] Table408;

        internal readonly uint[] Table409;

        /// <summary>
        /// Last of the 410 readonly uint[] fields. If no initializer or constructor assigns it, it
        /// keeps the default null reference, and indexing it throws a NullReferenceException. Code
        /// that reads any of these tables should not assume one is assigned just because a
        /// neighbouring table is.
        /// </summary>
        internal readonly uint[] Table410;
    }
}
