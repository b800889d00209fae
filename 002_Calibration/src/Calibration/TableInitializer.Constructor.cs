/*
 * Builds a TableInitializer by allocating its whole set of table fields and then picking one
 * device-specific initialization routine from the model and revision codes. Every allocation
 * argument, comparison bound, routine argument and support flag is read from ConstantTable by
 * integer key, so the numbers written here are keys, not the values used. The ref parameter
 * supported is written once right after allocation, then overwritten by whichever branch matches;
 * if none matches, the caller keeps that first value. The model tests are checked top to bottom
 * and each matching branch returns, so at most one of them runs, while the earlier FillEntries
 * step does not return and can run before one of them. The two option bytes default to 255;
 * primaryOption reaches only InitializeTables3, and secondaryOption only the one-argument
 * InitializeTables2.
 */
namespace Calibration
{
	internal sealed partial class TableInitializer
	{
		/// <summary>
		/// A constructor cannot return a status, so the outcome comes back through the ref flag.
		/// Callers must pass an assigned variable, and should read it only after construction
		/// succeeds. If any Allocate or Get call throws during the allocation block, the
		/// constructor exits before supported is first written, so the caller's variable keeps
		/// whatever it held before the call. The option parameters are optional bytes, so callers
		/// that omit them pass 255.
		/// </summary>
		internal TableInitializer(byte model, byte revision, ref bool supported, byte primaryOption = 255, byte secondaryOption = 255)
		{
			// Each field receives the result of Allocate on the value stored under its key, and
			// the keys rise by 4 per field. For example, Table001 uses 91308, Table002 uses 91312,
			// and the last field, Table410, uses 91308 + 409 × 4 = 92944. Adding, removing or
			// reordering a field shifts which key it reads unless its key moves with it. All
			// allocations happen before any model test, so every instance carries the full set of
			// tables whichever branch runs, including when none does.
			this.Table001 = TableAllocator.Allocate(ConstantTable.Get(91308));
			this.Table002 = TableAllocator.Allocate(ConstantTable.Get(91312));
			this.Table003 = TableAllocator.Allocate(ConstantTable.Get(91316));
			this.Table004 = TableAllocator.Allocate(ConstantTable.Get(91320));
			this.Table005 = TableAllocator.Allocate(ConstantTable.Get(91324));
			this.Table006 = TableAllocator.Allocate(ConstantTable.Get(91328));
			this.Table007 = TableAllocator.Allocate(ConstantTable.Get(91332));
			this.Table008 = TableAllocator.Allocate(ConstantTable.Get(91336));
			this.Table009 = TableAllocator.Allocate(ConstantTable.Get(91340));
			this.Table010 = TableAllocator.Allocate(ConstantTable.Get(91344));
			this.Table011 = TableAllocator.Allocate(ConstantTable.Get(91348));
			this.Table012 = TableAllocator.Allocate(ConstantTable.Get(91352));
			this.Table013 = TableAllocator.Allocate(ConstantTable.Get(91356));
			this.Table014 = TableAllocator.Allocate(ConstantTable.Get(91360));
			this.Table015 = TableAllocator.Allocate(ConstantTable.Get(91364));
			this.Table016 = TableAllocator.Allocate(ConstantTable.Get(91368));
			this.Table017 = TableAllocator.Allocate(ConstantTable.Get(91372));
			this.Table018 = TableAllocator.Allocate(ConstantTable.Get(91376));
			this.Table019 = TableAllocator.Allocate(ConstantTable.Get(91380));
			this.Table020 = TableAllocator.Allocate(ConstantTable.Get(91384));
			this.Table021 = TableAllocator.Allocate(ConstantTable.Get(91388));
			this.Table022 = TableAllocator.Allocate(ConstantTable.Get(91392));
			this.Table023 = TableAllocator.Allocate(ConstantTable.Get(91396));
			this.Table024 = TableAllocator.Allocate(ConstantTable.Get(91400));
			this.Table025 = TableAllocator.Allocate(ConstantTable.Get(91404));
			this.Table026 = TableAllocator.Allocate(ConstantTable.Get(91408));
			this.Table027 = TableAllocator.Allocate(ConstantTable.Get(91412));
			this.Table028 = TableAllocator.Allocate(ConstantTable.Get(91416));
			this.Table029 = TableAllocator.Allocate(ConstantTable.Get(91420));
			this.Table030 = TableAllocator.Allocate(ConstantTable.Get(91424));
			this.Table031 = TableAllocator.Allocate(ConstantTable.Get(91428));
			this.Table032 = TableAllocator.Allocate(ConstantTable.Get(91432));
			this.Table033 = TableAllocator.Allocate(ConstantTable.Get(91436));
			this.Table034 = TableAllocator.Allocate(ConstantTable.Get(91440));
			this.Table035 = TableAllocator.Allocate(ConstantTable.Get(91444));
			this.Table036 = TableAllocator.Allocate(ConstantTable.Get(91448));
			this.Table037 = TableAllocator.Allocate(ConstantTable.Get(91452));
			this.Table038 = TableAllocator.Allocate(ConstantTable.Get(91456));
			this.Table039 = TableAllocator.Allocate(ConstantTable.Get(91460));
			this.Table040 = TableAllocator.Allocate(ConstantTable.Get(91464));
			this.Table041 = TableAllocator.Allocate(ConstantTable.Get(91468));
			this.Table042 = TableAllocator.Allocate(ConstantTable.Get(91472));
			this.Table043 = TableAllocator.Allocate(ConstantTable.Get(91476));
			this.Table044 = TableAllocator.Allocate(ConstantTable.Get(91480));
			this.Table045 = TableAllocator.Allocate(ConstantTable.Get(91484));
			this.Table046 = TableAllocator.Allocate(ConstantTable.Get(91488));
			this.Table047 = TableAllocator.Allocate(ConstantTable.Get(91492));
			this.Table048 = TableAllocator.Allocate(ConstantTable.Get(91496));
			this.Table049 = TableAllocator.Allocate(ConstantTable.Get(91500));
			this.Table050 = TableAllocator.Allocate(ConstantTable.Get(91504));
			this.Table051 = TableAllocator.Allocate(ConstantTable.Get(91508));
			this.Table052 = TableAllocator.Allocate(ConstantTable.Get(91512));
			this.Table053 = TableAllocator.Allocate(ConstantTable.Get(91516));
			this.Table054 = TableAllocator.Allocate(ConstantTable.Get(91520));
			this.Table055 = TableAllocator.Allocate(ConstantTable.Get(91524));
			this.Table056 = TableAllocator.Allocate(ConstantTable.Get(91528));
			this.Table057 = TableAllocator.Allocate(ConstantTable.Get(91532));
			this.Table058 = TableAllocator.Allocate(ConstantTable.Get(91536));
			this.Table059 = TableAllocator.Allocate(ConstantTable.Get(91540));
			this.Table060 = TableAllocator.Allocate(ConstantTable.Get(91544));
			this.Table061 = TableAllocator.Allocate(ConstantTable.Get(91548));
			this.Table062 = TableAllocator.Allocate(ConstantTable.Get(91552));
			this.Table063 = TableAllocator.Allocate(ConstantTable.Get(91556));
			this.Table064 = TableAllocator.Allocate(ConstantTable.Get(91560));
			this.Table065 = TableAllocator.Allocate(ConstantTable.Get(91564));
			this.Table066 = TableAllocator.Allocate(ConstantTable.Get(91568));
			this.Table067 = TableAllocator.Allocate(ConstantTable.Get(91572));
			this.Table068 = TableAllocator.Allocate(ConstantTable.Get(91576));
			this.Table069 = TableAllocator.Allocate(ConstantTable.Get(91580));
			this.Table070 = TableAllocator.Allocate(ConstantTable.Get(91584));
			this.Table071 = TableAllocator.Allocate(ConstantTable.Get(91588));
			this.Table072 = TableAllocator.Allocate(ConstantTable.Get(91592));
			this.Table073 = TableAllocator.Allocate(ConstantTable.Get(91596));
			this.Table074 = TableAllocator.Allocate(ConstantTable.Get(91600));
			this.Table075 = TableAllocator.Allocate(ConstantTable.Get(91604));
			this.Table076 = TableAllocator.Allocate(ConstantTable.Get(91608));
			this.Table077 = TableAllocator.Allocate(ConstantTable.Get(91612));
			this.Table078 = TableAllocator.Allocate(ConstantTable.Get(91616));
			this.Table079 = TableAllocator.Allocate(ConstantTable.Get(91620));
			this.Table080 = TableAllocator.Allocate(ConstantTable.Get(91624));
			this.Table081 = TableAllocator.Allocate(ConstantTable.Get(91628));
			this.Table082 = TableAllocator.Allocate(ConstantTable.Get(91632));
			this.Table083 = TableAllocator.Allocate(ConstantTable.Get(91636));
			this.Table084 = TableAllocator.Allocate(ConstantTable.Get(91640));
			this.Table085 = TableAllocator.Allocate(ConstantTable.Get(91644));
			this.Table086 = TableAllocator.Allocate(ConstantTable.Get(91648));
			this.Table087 = TableAllocator.Allocate(ConstantTable.Get(91652));
			this.Table088 = TableAllocator.Allocate(ConstantTable.Get(91656));
			this.Table089 = TableAllocator.Allocate(ConstantTable.Get(91660));
			this.Table090 = TableAllocator.Allocate(ConstantTable.Get(91664));
			this.Table091 = TableAllocator.Allocate(ConstantTable.Get(91668));
			this.Table092 = TableAllocator.Allocate(ConstantTable.Get(91672));
			this.Table093 = TableAllocator.Allocate(ConstantTable.Get(91676));
			this.Table094 = TableAllocator.Allocate(ConstantTable.Get(91680));
			this.Table095 = TableAllocator.Allocate(ConstantTable.Get(91684));
			this.Table096 = TableAllocator.Allocate(ConstantTable.Get(91688));
			this.Table097 = TableAllocator.Allocate(ConstantTable.Get(91692));
			this.Table098 = TableAllocator.Allocate(ConstantTable.Get(91696));
			this.Table099 = TableAllocator.Allocate(ConstantTable.Get(91700));
			this.Table100 = TableAllocator.Allocate(ConstantTable.Get(91704));
			this.Table101 = TableAllocator.Allocate(ConstantTable.Get(91708));
			this.Table102 = TableAllocator.Allocate(ConstantTable.Get(91712));
			this.Table103 = TableAllocator.Allocate(ConstantTable.Get(91716));
			this.Table104 = TableAllocator.Allocate(ConstantTable.Get(91720));
			this.Table105 = TableAllocator.Allocate(ConstantTable.Get(91724));
			this.Table106 = TableAllocator.Allocate(ConstantTable.Get(91728));
			this.Table107 = TableAllocator.Allocate(ConstantTable.Get(91732));
			this.Table108 = TableAllocator.Allocate(ConstantTable.Get(91736));
			this.Table109 = TableAllocator.Allocate(ConstantTable.Get(91740));
			this.Table110 = TableAllocator.Allocate(ConstantTable.Get(91744));
			this.Table111 = TableAllocator.Allocate(ConstantTable.Get(91748));
			this.Table112 = TableAllocator.Allocate(ConstantTable.Get(91752));
			this.Table113 = TableAllocator.Allocate(ConstantTable.Get(91756));
			this.Table114 = TableAllocator.Allocate(ConstantTable.Get(91760));
			this.Table115 = TableAllocator.Allocate(ConstantTable.Get(91764));
			this.Table116 = TableAllocator.Allocate(ConstantTable.Get(91768));
			this.Table117 = TableAllocator.Allocate(ConstantTable.Get(91772));
			this.Table118 = TableAllocator.Allocate(ConstantTable.Get(91776));
			this.Table119 = TableAllocator.Allocate(ConstantTable.Get(91780));
			this.Table120 = TableAllocator.Allocate(ConstantTable.Get(91784));
			this.Table121 = TableAllocator.Allocate(ConstantTable.Get(91788));
			this.Table122 = TableAllocator.Allocate(ConstantTable.Get(91792));
			this.Table123 = TableAllocator.Allocate(ConstantTable.Get(91796));
			this.Table124 = TableAllocator.Allocate(ConstantTable.Get(91800));
			this.Table125 = TableAllocator.Allocate(ConstantTable.Get(91804));
			this.Table126 = TableAllocator.Allocate(ConstantTable.Get(91808));
			this.Table127 = TableAllocator.Allocate(ConstantTable.Get(91812));
			this.Table128 = TableAllocator.Allocate(ConstantTable.Get(91816));
			this.Table129 = TableAllocator.Allocate(ConstantTable.Get(91820));
			this.Table130 = TableAllocator.Allocate(ConstantTable.Get(91824));
			this.Table131 = TableAllocator.Allocate(ConstantTable.Get(91828));
			this.Table132 = TableAllocator.Allocate(ConstantTable.Get(91832));
			this.Table133 = TableAllocator.Allocate(ConstantTable.Get(91836));
			this.Table134 = TableAllocator.Allocate(ConstantTable.Get(91840));
			this.Table135 = TableAllocator.Allocate(ConstantTable.Get(91844));
			this.Table136 = TableAllocator.Allocate(ConstantTable.Get(91848));
			this.Table137 = TableAllocator.Allocate(ConstantTable.Get(91852));
			this.Table138 = TableAllocator.Allocate(ConstantTable.Get(91856));
			this.Table139 = TableAllocator.Allocate(ConstantTable.Get(91860));
			this.Table140 = TableAllocator.Allocate(ConstantTable.Get(91864));
			this.Table141 = TableAllocator.Allocate(ConstantTable.Get(91868));
			this.Table142 = TableAllocator.Allocate(ConstantTable.Get(91872));
			this.Table143 = TableAllocator.Allocate(ConstantTable.Get(91876));
			this.Table144 = TableAllocator.Allocate(ConstantTable.Get(91880));
			this.Table145 = TableAllocator.Allocate(ConstantTable.Get(91884));
			this.Table146 = TableAllocator.Allocate(ConstantTable.Get(91888));
			this.Table147 = TableAllocator.Allocate(ConstantTable.Get(91892));
			this.Table148 = TableAllocator.Allocate(ConstantTable.Get(91896));
			this.Table149 = TableAllocator.Allocate(ConstantTable.Get(91900));
			this.Table150 = TableAllocator.Allocate(ConstantTable.Get(91904));
			this.Table151 = TableAllocator.Allocate(ConstantTable.Get(91908));
			this.Table152 = TableAllocator.Allocate(ConstantTable.Get(91912));
			this.Table153 = TableAllocator.Allocate(ConstantTable.Get(91916));
			this.Table154 = TableAllocator.Allocate(ConstantTable.Get(91920));
			this.Table155 = TableAllocator.Allocate(ConstantTable.Get(91924));
			this.Table156 = TableAllocator.Allocate(ConstantTable.Get(91928));
			this.Table157 = TableAllocator.Allocate(ConstantTable.Get(91932));
			this.Table158 = TableAllocator.Allocate(ConstantTable.Get(91936));
			this.Table159 = TableAllocator.Allocate(ConstantTable.Get(91940));
			this.Table160 = TableAllocator.Allocate(ConstantTable.Get(91944));
			this.Table161 = TableAllocator.Allocate(ConstantTable.Get(91948));
			this.Table162 = TableAllocator.Allocate(ConstantTable.Get(91952));
			this.Table163 = TableAllocator.Allocate(ConstantTable.Get(91956));
			this.Table164 = TableAllocator.Allocate(ConstantTable.Get(91960));
			this.Table165 = TableAllocator.Allocate(ConstantTable.Get(91964));
			this.Table166 = TableAllocator.Allocate(ConstantTable.Get(91968));
			this.Table167 = TableAllocator.Allocate(ConstantTable.Get(91972));
			this.Table168 = TableAllocator.Allocate(ConstantTable.Get(91976));
			this.Table169 = TableAllocator.Allocate(ConstantTable.Get(91980));
			this.Table170 = TableAllocator.Allocate(ConstantTable.Get(91984));
			this.Table171 = TableAllocator.Allocate(ConstantTable.Get(91988));
			this.Table172 = TableAllocator.Allocate(ConstantTable.Get(91992));
			this.Table173 = TableAllocator.Allocate(ConstantTable.Get(91996));
			this.Table174 = TableAllocator.Allocate(ConstantTable.Get(92000));
			this.Table175 = TableAllocator.Allocate(ConstantTable.Get(92004));
			this.Table176 = TableAllocator.Allocate(ConstantTable.Get(92008));
			this.Table177 = TableAllocator.Allocate(ConstantTable.Get(92012));
			this.Table178 = TableAllocator.Allocate(ConstantTable.Get(92016));
			this.Table179 = TableAllocator.Allocate(ConstantTable.Get(92020));
			this.Table180 = TableAllocator.Allocate(ConstantTable.Get(92024));
			this.Table181 = TableAllocator.Allocate(ConstantTable.Get(92028));
			this.Table182 = TableAllocator.Allocate(ConstantTable.Get(92032));
			this.Table183 = TableAllocator.Allocate(ConstantTable.Get(92036));
			this.Table184 = TableAllocator.Allocate(ConstantTable.Get(92040));
			this.Table185 = TableAllocator.Allocate(ConstantTable.Get(92044));
			this.Table186 = TableAllocator.Allocate(ConstantTable.Get(92048));
			this.Table187 = TableAllocator.Allocate(ConstantTable.Get(92052));
			this.Table188 = TableAllocator.Allocate(ConstantTable.Get(92056));
			this.Table189 = TableAllocator.Allocate(ConstantTable.Get(92060));
			this.Table190 = TableAllocator.Allocate(ConstantTable.Get(92064));
			this.Table191 = TableAllocator.Allocate(ConstantTable.Get(92068));
			this.Table192 = TableAllocator.Allocate(ConstantTable.Get(92072));
			this.Table193 = TableAllocator.Allocate(ConstantTable.Get(92076));
			this.Table194 = TableAllocator.Allocate(ConstantTable.Get(92080));
			this.Table195 = TableAllocator.Allocate(ConstantTable.Get(92084));
			this.Table196 = TableAllocator.Allocate(ConstantTable.Get(92088));
			this.Table197 = TableAllocator.Allocate(ConstantTable.Get(92092));
			this.Table198 = TableAllocator.Allocate(ConstantTable.Get(92096));
			this.Table199 = TableAllocator.Allocate(ConstantTable.Get(92100));
			this.Table200 = TableAllocator.Allocate(ConstantTable.Get(92104));
			this.Table201 = TableAllocator.Allocate(ConstantTable.Get(92108));
			this.Table202 = TableAllocator.Allocate(ConstantTable.Get(92112));
			this.Table203 = TableAllocator.Allocate(ConstantTable.Get(92116));
			this.Table204 = TableAllocator.Allocate(ConstantTable.Get(92120));
			this.Table205 = TableAllocator.Allocate(ConstantTable.Get(92124));
			this.Table206 = TableAllocator.Allocate(ConstantTable.Get(92128));
			this.Table207 = TableAllocator.Allocate(ConstantTable.Get(92132));
			this.Table208 = TableAllocator.Allocate(ConstantTable.Get(92136));
			this.Table209 = TableAllocator.Allocate(ConstantTable.Get(92140));
			this.Table210 = TableAllocator.Allocate(ConstantTable.Get(92144));
			this.Table211 = TableAllocator.Allocate(ConstantTable.Get(92148));
			this.Table212 = TableAllocator.Allocate(ConstantTable.Get(92152));
			this.Table213 = TableAllocator.Allocate(ConstantTable.Get(92156));
			this.Table214 = TableAllocator.Allocate(ConstantTable.Get(92160));
			this.Table215 = TableAllocator.Allocate(ConstantTable.Get(92164));
			this.Table216 = TableAllocator.Allocate(ConstantTable.Get(92168));
			this.Table217 = TableAllocator.Allocate(ConstantTable.Get(92172));
			this.Table218 = TableAllocator.Allocate(ConstantTable.Get(92176));
			this.Table219 = TableAllocator.Allocate(ConstantTable.Get(92180));
			this.Table220 = TableAllocator.Allocate(ConstantTable.Get(92184));
			this.Table221 = TableAllocator.Allocate(ConstantTable.Get(92188));
			this.Table222 = TableAllocator.Allocate(ConstantTable.Get(92192));
			this.Table223 = TableAllocator.Allocate(ConstantTable.Get(92196));
			this.Table224 = TableAllocator.Allocate(ConstantTable.Get(92200));
			this.Table225 = TableAllocator.Allocate(ConstantTable.Get(92204));
			this.Table226 = TableAllocator.Allocate(ConstantTable.Get(92208));
			this.Table227 = TableAllocator.Allocate(ConstantTable.Get(92212));
			this.Table228 = TableAllocator.Allocate(ConstantTable.Get(92216));
			// The field assigned at this step is named Table rather than numbered like its
			// neighbours. It still takes the next key in the step-of-4 run: Table228 uses 92216,
			// this field 92220, and Table230 92224.
			this.Table = TableAllocator.Allocate(ConstantTable.Get(92220));
			this.Table230 = TableAllocator.Allocate(ConstantTable.Get(92224));
			this.Table231 = TableAllocator.Allocate(ConstantTable.Get(92228));
			this.Table232 = TableAllocator.Allocate(ConstantTable.Get(92232));
			this.Table233 = TableAllocator.Allocate(ConstantTable.Get(92236));
			this.Table234 = TableAllocator.Allocate(ConstantTable.Get(92240));
			this.Table235 = TableAllocator.Allocate(ConstantTable.Get(92244));
			this.Table236 = TableAllocator.Allocate(ConstantTable.Get(92248));
			this.Table237 = TableAllocator.Allocate(ConstantTable.Get(92252));
			this.Table238 = TableAllocator.Allocate(ConstantTable.Get(92256));
			this.Table239 = TableAllocator.Allocate(ConstantTable.Get(92260));
			this.Table240 = TableAllocator.Allocate(ConstantTable.Get(92264));
			this.Table241 = TableAllocator.Allocate(ConstantTable.Get(92268));
			this.Table242 = TableAllocator.Allocate(ConstantTable.Get(92272));
			this.Table243 = TableAllocator.Allocate(ConstantTable.Get(92276));
			this.Table244 = TableAllocator.Allocate(ConstantTable.Get(92280));
			this.Table245 = TableAllocator.Allocate(ConstantTable.Get(92284));
			this.Table246 = TableAllocator.Allocate(ConstantTable.Get(92288));
			this.Table247 = TableAllocator.Allocate(ConstantTable.Get(92292));
			this.Table248 = TableAllocator.Allocate(ConstantTable.Get(92296));
			this.Table249 = TableAllocator.Allocate(ConstantTable.Get(92300));
			this.Table250 = TableAllocator.Allocate(ConstantTable.Get(92304));
			this.Table251 = TableAllocator.Allocate(ConstantTable.Get(92308));
			this.Table252 = TableAllocator.Allocate(ConstantTable.Get(92312));
			this.Table253 = TableAllocator.Allocate(ConstantTable.Get(92316));
			this.Table254 = TableAllocator.Allocate(ConstantTable.Get(92320));
			this.Table255 = TableAllocator.Allocate(ConstantTable.Get(92324));
			this.Table256 = TableAllocator.Allocate(ConstantTable.Get(92328));
			this.Table257 = TableAllocator.Allocate(ConstantTable.Get(92332));
			this.Table258 = TableAllocator.Allocate(ConstantTable.Get(92336));
			this.Table259 = TableAllocator.Allocate(ConstantTable.Get(92340));
			this.Table260 = TableAllocator.Allocate(ConstantTable.Get(92344));
			this.Table261 = TableAllocator.Allocate(ConstantTable.Get(92348));
			this.Table262 = TableAllocator.Allocate(ConstantTable.Get(92352));
			this.Table263 = TableAllocator.Allocate(ConstantTable.Get(92356));
			this.Table264 = TableAllocator.Allocate(ConstantTable.Get(92360));
			this.Table265 = TableAllocator.Allocate(ConstantTable.Get(92364));
			this.Table266 = TableAllocator.Allocate(ConstantTable.Get(92368));
			this.Table267 = TableAllocator.Allocate(ConstantTable.Get(92372));
			this.Table268 = TableAllocator.Allocate(ConstantTable.Get(92376));
			this.Table269 = TableAllocator.Allocate(ConstantTable.Get(92380));
			this.Table270 = TableAllocator.Allocate(ConstantTable.Get(92384));
			this.Table271 = TableAllocator.Allocate(ConstantTable.Get(92388));
			this.Table272 = TableAllocator.Allocate(ConstantTable.Get(92392));
			this.Table273 = TableAllocator.Allocate(ConstantTable.Get(92396));
			this.Table274 = TableAllocator.Allocate(ConstantTable.Get(92400));
			this.Table275 = TableAllocator.Allocate(ConstantTable.Get(92404));
			this.Table276 = TableAllocator.Allocate(ConstantTable.Get(92408));
			this.Table277 = TableAllocator.Allocate(ConstantTable.Get(92412));
			this.Table278 = TableAllocator.Allocate(ConstantTable.Get(92416));
			this.Table279 = TableAllocator.Allocate(ConstantTable.Get(92420));
			this.Table280 = TableAllocator.Allocate(ConstantTable.Get(92424));
			this.Table281 = TableAllocator.Allocate(ConstantTable.Get(92428));
			this.Table282 = TableAllocator.Allocate(ConstantTable.Get(92432));
			this.Table283 = TableAllocator.Allocate(ConstantTable.Get(92436));
			this.Table284 = TableAllocator.Allocate(ConstantTable.Get(92440));
			this.Table285 = TableAllocator.Allocate(ConstantTable.Get(92444));
			this.Table286 = TableAllocator.Allocate(ConstantTable.Get(92448));
			this.Table287 = TableAllocator.Allocate(ConstantTable.Get(92452));
			this.Table288 = TableAllocator.Allocate(ConstantTable.Get(92456));
			this.Table289 = TableAllocator.Allocate(ConstantTable.Get(92460));
			this.Table290 = TableAllocator.Allocate(ConstantTable.Get(92464));
			this.Table291 = TableAllocator.Allocate(ConstantTable.Get(92468));
			this.Table292 = TableAllocator.Allocate(ConstantTable.Get(92472));
			this.Table293 = TableAllocator.Allocate(ConstantTable.Get(92476));
			this.Table294 = TableAllocator.Allocate(ConstantTable.Get(92480));
			this.Table295 = TableAllocator.Allocate(ConstantTable.Get(92484));
			this.Table296 = TableAllocator.Allocate(ConstantTable.Get(92488));
			this.Table297 = TableAllocator.Allocate(ConstantTable.Get(92492));
			this.Table298 = TableAllocator.Allocate(ConstantTable.Get(92496));
			this.Table299 = TableAllocator.Allocate(ConstantTable.Get(92500));
			this.Table300 = TableAllocator.Allocate(ConstantTable.Get(92504));
			this.Table301 = TableAllocator.Allocate(ConstantTable.Get(92508));
			// Values sits at this step of the run in the same way: Table301 uses 92508, Values
			// uses 92512, and Table303 uses 92516. Code elsewhere that reaches this table must use
			// the name Values.
			this.Values = TableAllocator.Allocate(ConstantTable.Get(92512));
			this.Table303 = TableAllocator.Allocate(ConstantTable.Get(92516));
			this.Table304 = TableAllocator.Allocate(ConstantTable.Get(92520));
			this.Table305 = TableAllocator.Allocate(ConstantTable.Get(92524));
			this.Table306 = TableAllocator.Allocate(ConstantTable.Get(92528));
			this.Table307 = TableAllocator.Allocate(ConstantTable.Get(92532));
			this.Table308 = TableAllocator.Allocate(ConstantTable.Get(92536));
			this.Table309 = TableAllocator.Allocate(ConstantTable.Get(92540));
			this.Table310 = TableAllocator.Allocate(ConstantTable.Get(92544));
			this.Table311 = TableAllocator.Allocate(ConstantTable.Get(92548));
			this.Table312 = TableAllocator.Allocate(ConstantTable.Get(92552));
			this.Table313 = TableAllocator.Allocate(ConstantTable.Get(92556));
			this.Table314 = TableAllocator.Allocate(ConstantTable.Get(92560));
			this.Table315 = TableAllocator.Allocate(ConstantTable.Get(92564));
			this.Table316 = TableAllocator.Allocate(ConstantTable.Get(92568));
			this.Table317 = TableAllocator.Allocate(ConstantTable.Get(92572));
			this.Table318 = TableAllocator.Allocate(ConstantTable.Get(92576));
			this.Table319 = TableAllocator.Allocate(ConstantTable.Get(92580));
			this.Table320 = TableAllocator.Allocate(ConstantTable.Get(92584));
			this.Table321 = TableAllocator.Allocate(ConstantTable.Get(92588));
			this.Table322 = TableAllocator.Allocate(ConstantTable.Get(92592));
			this.Table323 = TableAllocator.Allocate(ConstantTable.Get(92596));
			this.Table324 = TableAllocator.Allocate(ConstantTable.Get(92600));
			this.Table325 = TableAllocator.Allocate(ConstantTable.Get(92604));
			this.Table326 = TableAllocator.Allocate(ConstantTable.Get(92608));
			this.Table327 = TableAllocator.Allocate(ConstantTable.Get(92612));
			this.Table328 = TableAllocator.Allocate(ConstantTable.Get(92616));
			this.Table329 = TableAllocator.Allocate(ConstantTable.Get(92620));
			this.Table330 = TableAllocator.Allocate(ConstantTable.Get(92624));
			this.Table331 = TableAllocator.Allocate(ConstantTable.Get(92628));
			this.Table332 = TableAllocator.Allocate(ConstantTable.Get(92632));
			this.Table333 = TableAllocator.Allocate(ConstantTable.Get(92636));
			this.Table334 = TableAllocator.Allocate(ConstantTable.Get(92640));
			this.Table335 = TableAllocator.Allocate(ConstantTable.Get(92644));
			this.Table336 = TableAllocator.Allocate(ConstantTable.Get(92648));
			this.Table337 = TableAllocator.Allocate(ConstantTable.Get(92652));
			this.Table338 = TableAllocator.Allocate(ConstantTable.Get(92656));
			this.Table339 = TableAllocator.Allocate(ConstantTable.Get(92660));
			this.Table340 = TableAllocator.Allocate(ConstantTable.Get(92664));
			this.Table341 = TableAllocator.Allocate(ConstantTable.Get(92668));
			this.Table342 = TableAllocator.Allocate(ConstantTable.Get(92672));
			this.Table343 = TableAllocator.Allocate(ConstantTable.Get(92676));
			this.Table344 = TableAllocator.Allocate(ConstantTable.Get(92680));
			this.Table345 = TableAllocator.Allocate(ConstantTable.Get(92684));
			this.Table346 = TableAllocator.Allocate(ConstantTable.Get(92688));
			this.Table347 = TableAllocator.Allocate(ConstantTable.Get(92692));
			this.Table348 = TableAllocator.Allocate(ConstantTable.Get(92696));
			this.Table349 = TableAllocator.Allocate(ConstantTable.Get(92700));
			this.Table350 = TableAllocator.Allocate(ConstantTable.Get(92704));
			this.Table351 = TableAllocator.Allocate(ConstantTable.Get(92708));
			this.Table352 = TableAllocator.Allocate(ConstantTable.Get(92712));
			this.Table353 = TableAllocator.Allocate(ConstantTable.Get(92716));
			this.Table354 = TableAllocator.Allocate(ConstantTable.Get(92720));
			this.Table355 = TableAllocator.Allocate(ConstantTable.Get(92724));
			this.Table356 = TableAllocator.Allocate(ConstantTable.Get(92728));
			this.Table357 = TableAllocator.Allocate(ConstantTable.Get(92732));
			this.Table358 = TableAllocator.Allocate(ConstantTable.Get(92736));
			this.Table359 = TableAllocator.Allocate(ConstantTable.Get(92740));
			this.Table360 = TableAllocator.Allocate(ConstantTable.Get(92744));
			this.Table361 = TableAllocator.Allocate(ConstantTable.Get(92748));
			this.Table362 = TableAllocator.Allocate(ConstantTable.Get(92752));
			this.Table363 = TableAllocator.Allocate(ConstantTable.Get(92756));
			this.Table364 = TableAllocator.Allocate(ConstantTable.Get(92760));
			this.Table365 = TableAllocator.Allocate(ConstantTable.Get(92764));
			this.Table366 = TableAllocator.Allocate(ConstantTable.Get(92768));
			this.Table367 = TableAllocator.Allocate(ConstantTable.Get(92772));
			this.Table368 = TableAllocator.Allocate(ConstantTable.Get(92776));
			this.Table369 = TableAllocator.Allocate(ConstantTable.Get(92780));
			this.Table370 = TableAllocator.Allocate(ConstantTable.Get(92784));
			this.Table371 = TableAllocator.Allocate(ConstantTable.Get(92788));
			this.Table372 = TableAllocator.Allocate(ConstantTable.Get(92792));
			this.Table373 = TableAllocator.Allocate(ConstantTable.Get(92796));
			this.Table374 = TableAllocator.Allocate(ConstantTable.Get(92800));
			this.Table375 = TableAllocator.Allocate(ConstantTable.Get(92804));
			this.Table376 = TableAllocator.Allocate(ConstantTable.Get(92808));
			this.Table377 = TableAllocator.Allocate(ConstantTable.Get(92812));
			this.Table378 = TableAllocator.Allocate(ConstantTable.Get(92816));
			this.Table379 = TableAllocator.Allocate(ConstantTable.Get(92820));
			this.Table380 = TableAllocator.Allocate(ConstantTable.Get(92824));
			this.Table381 = TableAllocator.Allocate(ConstantTable.Get(92828));
			this.Table382 = TableAllocator.Allocate(ConstantTable.Get(92832));
			this.Table383 = TableAllocator.Allocate(ConstantTable.Get(92836));
			this.Table384 = TableAllocator.Allocate(ConstantTable.Get(92840));
			this.Table385 = TableAllocator.Allocate(ConstantTable.Get(92844));
			this.Table386 = TableAllocator.Allocate(ConstantTable.Get(92848));
			this.Table387 = TableAllocator.Allocate(ConstantTable.Get(92852));
			this.Table388 = TableAllocator.Allocate(ConstantTable.Get(92856));
			this.Table389 = TableAllocator.Allocate(ConstantTable.Get(92860));
			this.Table390 = TableAllocator.Allocate(ConstantTable.Get(92864));
			this.Table391 = TableAllocator.Allocate(ConstantTable.Get(92868));
			this.Table392 = TableAllocator.Allocate(ConstantTable.Get(92872));
			this.Table393 = TableAllocator.Allocate(ConstantTable.Get(92876));
			this.Table394 = TableAllocator.Allocate(ConstantTable.Get(92880));
			this.Table395 = TableAllocator.Allocate(ConstantTable.Get(92884));
			this.Table396 = TableAllocator.Allocate(ConstantTable.Get(92888));
			this.Table397 = TableAllocator.Allocate(ConstantTable.Get(92892));
			this.Table398 = TableAllocator.Allocate(ConstantTable.Get(92896));
			this.Table399 = TableAllocator.Allocate(ConstantTable.Get(92900));
			this.Table400 = TableAllocator.Allocate(ConstantTable.Get(92904));
			this.Table401 = TableAllocator.Allocate(ConstantTable.Get(92908));
			this.Table402 = TableAllocator.Allocate(ConstantTable.Get(92912));
			this.Table403 = TableAllocator.Allocate(ConstantTable.Get(92916));
			this.Table404 = TableAllocator.Allocate(ConstantTable.Get(92920));
			this.Table405 = TableAllocator.Allocate(ConstantTable.Get(92924));
			this.Table406 = TableAllocator.Allocate(ConstantTable.Get(92928));
			this.Table407 = TableAllocator.Allocate(ConstantTable.Get(92932));
			this.Table408 = TableAllocator.Allocate(ConstantTable.Get(92936));
			this.Table409 = TableAllocator.Allocate(ConstantTable.Get(92940));
			// This is the last allocation, key 92944. The next key in the same run, 92948, feeds
			// the default support flag, so the allocation block and the branch keys form one
			// unbroken sequence.
			this.Table410 = TableAllocator.Allocate(ConstantTable.Get(92944));
			// Any nonzero constant counts as true. The flag is set before any model test so the
			// caller's variable holds a defined value even on the path that matches no branch and
			// returns without touching it again.
			supported = (ConstantTable.Get(92948) != 0);
			// FillEntries works on the freshly allocated tables, but this test does not return, so
			// control falls through to the model and revision tests below. If the same model
			// constant also appears in one of them, FillEntries runs first and the matching
			// routine runs after it.
			if (model == ConstantTable.Get(92952))
			{
				this.FillEntries();
			}
			// Each branch from here matches one model code whose revision is strictly below a
			// bound read from the next key. It then runs one routine, sets supported and returns
			// at once. When a model constant appears in more than one branch, the first branch
			// whose bound the revision is under wins, so reordering branches can change which
			// routine runs.
			if (model == ConstantTable.Get(92956) && revision < ConstantTable.Get(92960))
			{
				// primaryOption is forwarded only here. When the caller omits it,
				// InitializeTables3 receives 255, and nothing in this constructor checks the value
				// before passing it on.
				this.InitializeTables3(primaryOption);
				// A branch's flag key comes after its model, bound and any argument keys. Here
				// that is model 92956, bound 92960, flag 92964. Editing a branch means keeping
				// these related keys together.
				supported = (ConstantTable.Get(92964) != 0);
				return;
			}
			if (model == ConstantTable.Get(92968) && revision < ConstantTable.Get(92972))
			{
				// This is the parameterless InitializeTables overload, separate from the byte
				// overload used by later branches. On this path no revision or constant argument
				// reaches the routine.
				this.InitializeTables();
				supported = (ConstantTable.Get(92976) != 0);
				return;
			}
			if (model == ConstantTable.Get(92980) && revision < ConstantTable.Get(92984))
			{
				// InitializeDefaults is called only on this path. Its flag comes from key 92988,
				// the third key of this branch's run of model, bound and flag.
				this.InitializeDefaults();
				supported = (ConstantTable.Get(92988) != 0);
				return;
			}
			if (model == ConstantTable.Get(92992) && revision < ConstantTable.Get(92996))
			{
				// secondaryOption reaches only this call. The later InitializeTables2 call, under
				// model key 93080, uses the parameterless overload, so the option has no effect on
				// that path.
				this.InitializeTables2(secondaryOption);
				supported = (ConstantTable.Get(93000) != 0);
				return;
			}
			if (model == ConstantTable.Get(93004) && revision < ConstantTable.Get(93008))
			{
				// This branch and the next both call InitializeLookupTables, but they test
				// separate model and bound keys and set supported from separate keys (93012 here,
				// 93024 next). Two model entries can therefore share the routine yet report
				// different flags.
				this.InitializeLookupTables();
				supported = (ConstantTable.Get(93012) != 0);
				return;
			}
			if (model == ConstantTable.Get(93016) && revision < ConstantTable.Get(93020))
			{
				// This branch is reached only if the previous branch did not match, because that
				// one returns. If its model and bound are equal to the previous branch's, this one
				// can never run.
				this.InitializeLookupTables();
				supported = (ConstantTable.Get(93024) != 0);
				return;
			}
			if (model == ConstantTable.Get(93028) && revision < ConstantTable.Get(93032))
			{
				// SeedTables is called only on this path. It takes no arguments, so the revision
				// affects only whether the branch is entered, not what the routine receives.
				this.SeedTables();
				supported = (ConstantTable.Get(93036) != 0);
				return;
			}
			// From here the tests form one if/else-if chain. Because every earlier branch already
			// returns, the chain behaves the same as the standalone ifs above it.
			if (model == ConstantTable.Get(93040) && revision < ConstantTable.Get(93044))
			{
				// Within this model's range, a narrower window skips table initialization. That
				// window runs from the value at key 93052, inclusive, up to the value at key
				// 93048, exclusive. In it, the tables stay as allocated and only supported
				// changes, from key 93056. Revisions below that window or at or above its top, but
				// still under the key 93044 bound, fall through to InitializeTables(revision).
				if (revision < ConstantTable.Get(93048) && revision >= ConstantTable.Get(93052))
				{
					supported = (ConstantTable.Get(93056) != 0);
					return;
				}
				// Unlike the other calls to this overload, which pass a constant, this one
				// forwards the caller's own revision byte. The routine therefore sees the actual
				// revision that passed both range checks above.
				this.InitializeTables(revision);
				supported = (ConstantTable.Get(93060) != 0);
				return;
			}
			else if (model == ConstantTable.Get(93064) && revision < ConstantTable.Get(93068))
			{
				// The argument comes from a constant, not from revision. The cast to byte is
				// needed because this InitializeTables overload takes a byte, as the call passing
				// revision shows.
				this.InitializeTables((byte)ConstantTable.Get(93072));
				supported = (ConstantTable.Get(93076) != 0);
				return;
			}
			else if (model == ConstantTable.Get(93080) && revision < ConstantTable.Get(93084))
			{
				// The parameterless InitializeTables2 overload gets no option byte here, so a
				// secondaryOption passed by the caller is ignored on this path.
				this.InitializeTables2();
				supported = (ConstantTable.Get(93088) != 0);
				return;
			}
			else if (model == ConstantTable.Get(93092) && revision < ConstantTable.Get(93096))
			{
				// This is the same routine as two branches above, with its own argument key 93100.
				// Different models reuse InitializeTables with different byte arguments and set
				// supported from separate flag keys.
				this.InitializeTables((byte)ConstantTable.Get(93100));
				supported = (ConstantTable.Get(93104) != 0);
				return;
			}
			else if (model == ConstantTable.Get(93108) && revision < ConstantTable.Get(93112) || model == ConstantTable.Get(93116))
			{
				// Because && binds tighter than ||, the condition reads: model matches key 93108
				// and revision is below the key 93112 bound, or model matches key 93116. For the
				// second model, every revision from 0 to 255 enters this branch, since no bound is
				// applied. Both models then get InitializeTables with the byte from key 93120.
				this.InitializeTables((byte)ConstantTable.Get(93120));
				supported = (ConstantTable.Get(93124) != 0);
				return;
			}
			else if (model == ConstantTable.Get(93128) && revision < ConstantTable.Get(93132))
			{
				// This is one more model with its own bound, argument and flag keys (93128 to
				// 93140). It is reached only if none of the branches above matched.
				this.InitializeTables((byte)ConstantTable.Get(93136));
				supported = (ConstantTable.Get(93140) != 0);
				return;
			}
			else if (model == ConstantTable.Get(93144) && revision < ConstantTable.Get(93148))
			{
				// Matching this model's range is not enough. The shared setting
				// DeviceSettings2.Instance.SupportLT5GEO decides whether PopulateTables runs. That
				// setting is read at construction time, so two instances built with the same model
				// and revision can differ if it changes between them.
				if (DeviceSettings2.Instance.SupportLT5GEO)
				{
					// PopulateTables is reached only here, with its byte argument from key 93152.
					// Its flag comes from key 93156, separate from the key used when the setting
					// is off.
					this.PopulateTables((byte)ConstantTable.Get(93152));
					supported = (ConstantTable.Get(93156) != 0);
					return;
				}
				// With the setting off, no table routine runs and the tables keep their allocated
				// state. supported takes the value at key 93160.
				supported = (ConstantTable.Get(93160) != 0);
				return;
			}
			else
			{
				// The final case is written in reverse. Any model other than the key 93164 value,
				// or that model at or above the key 93168 bound, leaves the constructor here.
				// supported then still holds the default set right after allocation, because
				// FillEntries does not change it.
				if (model != ConstantTable.Get(93164) || revision >= ConstantTable.Get(93168))
				{
					return;
				}
				// Only the last model checked reaches this call, with its byte argument from key
				// 93172 and its flag from key 93176. Any model that matched an earlier branch
				// never gets here, because every earlier branch returns.
				this.InitializeTables((byte)ConstantTable.Get(93172));
				supported = (ConstantTable.Get(93176) != 0);
				return;
			}
		}
	}
}
