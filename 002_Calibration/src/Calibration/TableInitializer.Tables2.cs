#pragma warning disable 1591

namespace Calibration
{
    internal sealed partial class TableInitializer
    {
        /// <summary>
        /// The method works only through side effects on the fields; it returns nothing. The
        /// statements run top to bottom with no guard or catch. If any ConstantTable.Get call or
        /// field indexer throws partway through, the entries written before it stay in place and
        /// the later ones are never written.
        /// </summary>
        private void InitializeTables2(byte variant)
        {
            // Every statement follows one pattern. The index expression reads the key at offset n,
            // and the right side reads the value at n + 4 and casts it to uint before storing it.
            // Here the key comes from 77848 and the value from 77852.
            Setting01[ConstantTable.Get(77848)] = (uint)ConstantTable.Get(77852);
            // The second Setting01 write reads its key from a different offset, 77856, with the
            // value at 77860. Whether it adds a second entry or replaces the first depends on the
            // key the table returns there and on the field's indexer, not on this statement.
            Setting01[ConstantTable.Get(77856)] = (uint)ConstantTable.Get(77860);
            // Each field's pair of statements advances the offsets by 16. Setting02 therefore
            // starts at 77864, which is 77848 + 16, and every field through Setting22 follows the
            // same step.
            Setting02[ConstantTable.Get(77864)] = (uint)ConstantTable.Get(77868);
            Setting02[ConstantTable.Get(77872)] = (uint)ConstantTable.Get(77876);
            Setting03[ConstantTable.Get(77880)] = (uint)ConstantTable.Get(77884);
            Setting03[ConstantTable.Get(77888)] = (uint)ConstantTable.Get(77892);
            Setting04[ConstantTable.Get(77896)] = (uint)ConstantTable.Get(77900);
            Setting04[ConstantTable.Get(77904)] = (uint)ConstantTable.Get(77908);
            Setting05[ConstantTable.Get(77912)] = (uint)ConstantTable.Get(77916);
            Setting05[ConstantTable.Get(77920)] = (uint)ConstantTable.Get(77924);
            Setting06[ConstantTable.Get(77928)] = (uint)ConstantTable.Get(77932);
            Setting06[ConstantTable.Get(77936)] = (uint)ConstantTable.Get(77940);
            Setting07[ConstantTable.Get(77944)] = (uint)ConstantTable.Get(77948);
            Setting07[ConstantTable.Get(77952)] = (uint)ConstantTable.Get(77956);
            Setting08[ConstantTable.Get(77960)] = (uint)ConstantTable.Get(77964);
            Setting08[ConstantTable.Get(77968)] = (uint)ConstantTable.Get(77972);
            Setting09[ConstantTable.Get(77976)] = (uint)ConstantTable.Get(77980);
            Setting09[ConstantTable.Get(77984)] = (uint)ConstantTable.Get(77988);
            Setting10[ConstantTable.Get(77992)] = (uint)ConstantTable.Get(77996);
            Setting10[ConstantTable.Get(78000)] = (uint)ConstantTable.Get(78004);
            Setting11[ConstantTable.Get(78008)] = (uint)ConstantTable.Get(78012);
            Setting11[ConstantTable.Get(78016)] = (uint)ConstantTable.Get(78020);
            Setting12[ConstantTable.Get(78024)] = (uint)ConstantTable.Get(78028);
            Setting12[ConstantTable.Get(78032)] = (uint)ConstantTable.Get(78036);
            Setting13[ConstantTable.Get(78040)] = (uint)ConstantTable.Get(78044);
            Setting13[ConstantTable.Get(78048)] = (uint)ConstantTable.Get(78052);
            Setting14[ConstantTable.Get(78056)] = (uint)ConstantTable.Get(78060);
            Setting14[ConstantTable.Get(78064)] = (uint)ConstantTable.Get(78068);
            Setting15[ConstantTable.Get(78072)] = (uint)ConstantTable.Get(78076);
            Setting15[ConstantTable.Get(78080)] = (uint)ConstantTable.Get(78084);
            // Worked check of the stepping: Setting16 is the sixteenth field in the run, so its
            // first key offset is 77848 + 15 × 16 = 78088.
            Setting16[ConstantTable.Get(78088)] = (uint)ConstantTable.Get(78092);
            Setting16[ConstantTable.Get(78096)] = (uint)ConstantTable.Get(78100);
            Setting17[ConstantTable.Get(78104)] = (uint)ConstantTable.Get(78108);
            Setting17[ConstantTable.Get(78112)] = (uint)ConstantTable.Get(78116);
            Setting18[ConstantTable.Get(78120)] = (uint)ConstantTable.Get(78124);
            Setting18[ConstantTable.Get(78128)] = (uint)ConstantTable.Get(78132);
            Setting19[ConstantTable.Get(78136)] = (uint)ConstantTable.Get(78140);
            Setting19[ConstantTable.Get(78144)] = (uint)ConstantTable.Get(78148);
            Setting20[ConstantTable.Get(78152)] = (uint)ConstantTable.Get(78156);
            Setting20[ConstantTable.Get(78160)] = (uint)ConstantTable.Get(78164);
            Setting21[ConstantTable.Get(78168)] = (uint)ConstantTable.Get(78172);
            Setting21[ConstantTable.Get(78176)] = (uint)ConstantTable.Get(78180);
            Setting22[ConstantTable.Get(78184)] = (uint)ConstantTable.Get(78188);
            Setting22[ConstantTable.Get(78192)] = (uint)ConstantTable.Get(78196);
            // The Table fields continue the offset sequence with no gap. Setting22's last value
            // sits at 78196, and Table001's first key is at 78200. The Table fields written here
            // are Table001, 002, 003, 005, 006, 007, 009, 010 and 011, in that order.
            Table001[ConstantTable.Get(78200)] = (uint)ConstantTable.Get(78204);
            Table001[ConstantTable.Get(78208)] = (uint)ConstantTable.Get(78212);
            Table002[ConstantTable.Get(78216)] = (uint)ConstantTable.Get(78220);
            Table002[ConstantTable.Get(78224)] = (uint)ConstantTable.Get(78228);
            Table003[ConstantTable.Get(78232)] = (uint)ConstantTable.Get(78236);
            Table003[ConstantTable.Get(78240)] = (uint)ConstantTable.Get(78244);
            Table005[ConstantTable.Get(78248)] = (uint)ConstantTable.Get(78252);
            Table005[ConstantTable.Get(78256)] = (uint)ConstantTable.Get(78260);
            Table006[ConstantTable.Get(78264)] = (uint)ConstantTable.Get(78268);
            Table006[ConstantTable.Get(78272)] = (uint)ConstantTable.Get(78276);
            Table007[ConstantTable.Get(78280)] = (uint)ConstantTable.Get(78284);
            Table007[ConstantTable.Get(78288)] = (uint)ConstantTable.Get(78292);
            Table009[ConstantTable.Get(78296)] = (uint)ConstantTable.Get(78300);
            Table009[ConstantTable.Get(78304)] = (uint)ConstantTable.Get(78308);
            Table010[ConstantTable.Get(78312)] = (uint)ConstantTable.Get(78316);
            Table010[ConstantTable.Get(78320)] = (uint)ConstantTable.Get(78324);
            Table011[ConstantTable.Get(78328)] = (uint)ConstantTable.Get(78332);
            Table011[ConstantTable.Get(78336)] = (uint)ConstantTable.Get(78340);
            // The Setting fields resume at Setting23 and keep the same layout. Its key at 78344 is
            // the last Table011 value offset, 78340, plus 4.
            Setting23[ConstantTable.Get(78344)] = (uint)ConstantTable.Get(78348);
            Setting23[ConstantTable.Get(78352)] = (uint)ConstantTable.Get(78356);
            Setting24[ConstantTable.Get(78360)] = (uint)ConstantTable.Get(78364);
            Setting24[ConstantTable.Get(78368)] = (uint)ConstantTable.Get(78372);
            Setting25[ConstantTable.Get(78376)] = (uint)ConstantTable.Get(78380);
            Setting25[ConstantTable.Get(78384)] = (uint)ConstantTable.Get(78388);
            Setting26[ConstantTable.Get(78392)] = (uint)ConstantTable.Get(78396);
            Setting26[ConstantTable.Get(78400)] = (uint)ConstantTable.Get(78404);
            Setting27[ConstantTable.Get(78408)] = (uint)ConstantTable.Get(78412);
            Setting27[ConstantTable.Get(78416)] = (uint)ConstantTable.Get(78420);
            Setting28[ConstantTable.Get(78424)] = (uint)ConstantTable.Get(78428);
            Setting28[ConstantTable.Get(78432)] = (uint)ConstantTable.Get(78436);
            Setting29[ConstantTable.Get(78440)] = (uint)ConstantTable.Get(78444);
            Setting29[ConstantTable.Get(78448)] = (uint)ConstantTable.Get(78452);
            Setting30[ConstantTable.Get(78456)] = (uint)ConstantTable.Get(78460);
            Setting30[ConstantTable.Get(78464)] = (uint)ConstantTable.Get(78468);
            Setting31[ConstantTable.Get(78472)] = (uint)ConstantTable.Get(78476);
            Setting31[ConstantTable.Get(78480)] = (uint)ConstantTable.Get(78484);
            Setting32[ConstantTable.Get(78488)] = (uint)ConstantTable.Get(78492);
            Setting32[ConstantTable.Get(78496)] = (uint)ConstantTable.Get(78500);
            Setting33[ConstantTable.Get(78504)] = (uint)ConstantTable.Get(78508);
            Setting33[ConstantTable.Get(78512)] = (uint)ConstantTable.Get(78516);
            Setting34[ConstantTable.Get(78520)] = (uint)ConstantTable.Get(78524);
            Setting34[ConstantTable.Get(78528)] = (uint)ConstantTable.Get(78532);
            Setting35[ConstantTable.Get(78536)] = (uint)ConstantTable.Get(78540);
            Setting35[ConstantTable.Get(78544)] = (uint)ConstantTable.Get(78548);
            Setting36[ConstantTable.Get(78552)] = (uint)ConstantTable.Get(78556);
            Setting36[ConstantTable.Get(78560)] = (uint)ConstantTable.Get(78564);
            Setting37[ConstantTable.Get(78568)] = (uint)ConstantTable.Get(78572);
            Setting37[ConstantTable.Get(78576)] = (uint)ConstantTable.Get(78580);
            Setting38[ConstantTable.Get(78584)] = (uint)ConstantTable.Get(78588);
            Setting38[ConstantTable.Get(78592)] = (uint)ConstantTable.Get(78596);
            Setting39[ConstantTable.Get(78600)] = (uint)ConstantTable.Get(78604);
            Setting39[ConstantTable.Get(78608)] = (uint)ConstantTable.Get(78612);
            Setting40[ConstantTable.Get(78616)] = (uint)ConstantTable.Get(78620);
            Setting40[ConstantTable.Get(78624)] = (uint)ConstantTable.Get(78628);
            Setting41[ConstantTable.Get(78632)] = (uint)ConstantTable.Get(78636);
            Setting41[ConstantTable.Get(78640)] = (uint)ConstantTable.Get(78644);
            Setting42[ConstantTable.Get(78648)] = (uint)ConstantTable.Get(78652);
            Setting42[ConstantTable.Get(78656)] = (uint)ConstantTable.Get(78660);
            Setting43[ConstantTable.Get(78664)] = (uint)ConstantTable.Get(78668);
            Setting43[ConstantTable.Get(78672)] = (uint)ConstantTable.Get(78676);
            Setting44[ConstantTable.Get(78680)] = (uint)ConstantTable.Get(78684);
            Setting44[ConstantTable.Get(78688)] = (uint)ConstantTable.Get(78692);
            Setting45[ConstantTable.Get(78696)] = (uint)ConstantTable.Get(78700);
            Setting45[ConstantTable.Get(78704)] = (uint)ConstantTable.Get(78708);
            Setting46[ConstantTable.Get(78712)] = (uint)ConstantTable.Get(78716);
            Setting46[ConstantTable.Get(78720)] = (uint)ConstantTable.Get(78724);
            Setting47[ConstantTable.Get(78728)] = (uint)ConstantTable.Get(78732);
            Setting47[ConstantTable.Get(78736)] = (uint)ConstantTable.Get(78740);
            Setting48[ConstantTable.Get(78744)] = (uint)ConstantTable.Get(78748);
            Setting48[ConstantTable.Get(78752)] = (uint)ConstantTable.Get(78756);
            Setting49[ConstantTable.Get(78760)] = (uint)ConstantTable.Get(78764);
            Setting49[ConstantTable.Get(78768)] = (uint)ConstantTable.Get(78772);
            Setting50[ConstantTable.Get(78776)] = (uint)ConstantTable.Get(78780);
            Setting50[ConstantTable.Get(78784)] = (uint)ConstantTable.Get(78788);
            Setting51[ConstantTable.Get(78792)] = (uint)ConstantTable.Get(78796);
            Setting51[ConstantTable.Get(78800)] = (uint)ConstantTable.Get(78804);
            // Each offset is a fixed literal, so removing or reordering a statement does not shift
            // the offsets read by the others. A new entry must read its key and value from offsets
            // that hold the intended constants in ConstantTable.
            Setting52[ConstantTable.Get(78808)] = (uint)ConstantTable.Get(78812);
            Setting52[ConstantTable.Get(78816)] = (uint)ConstantTable.Get(78820);
            Setting53[ConstantTable.Get(78824)] = (uint)ConstantTable.Get(78828);
            Setting53[ConstantTable.Get(78832)] = (uint)ConstantTable.Get(78836);
            Setting54[ConstantTable.Get(78840)] = (uint)ConstantTable.Get(78844);
            Setting54[ConstantTable.Get(78848)] = (uint)ConstantTable.Get(78852);
            Setting55[ConstantTable.Get(78856)] = (uint)ConstantTable.Get(78860);
            Setting55[ConstantTable.Get(78864)] = (uint)ConstantTable.Get(78868);
            Setting56[ConstantTable.Get(78872)] = (uint)ConstantTable.Get(78876);
            Setting56[ConstantTable.Get(78880)] = (uint)ConstantTable.Get(78884);
            Setting57[ConstantTable.Get(78888)] = (uint)ConstantTable.Get(78892);
            Setting57[ConstantTable.Get(78896)] = (uint)ConstantTable.Get(78900);
            Setting58[ConstantTable.Get(78904)] = (uint)ConstantTable.Get(78908);
            Setting58[ConstantTable.Get(78912)] = (uint)ConstantTable.Get(78916);
            Setting59[ConstantTable.Get(78920)] = (uint)ConstantTable.Get(78924);
            Setting59[ConstantTable.Get(78928)] = (uint)ConstantTable.Get(78932);
            Setting60[ConstantTable.Get(78936)] = (uint)ConstantTable.Get(78940);
            Setting60[ConstantTable.Get(78944)] = (uint)ConstantTable.Get(78948);
            Setting61[ConstantTable.Get(78952)] = (uint)ConstantTable.Get(78956);
            Setting61[ConstantTable.Get(78960)] = (uint)ConstantTable.Get(78964);
            Setting62[ConstantTable.Get(78968)] = (uint)ConstantTable.Get(78972);
            Setting62[ConstantTable.Get(78976)] = (uint)ConstantTable.Get(78980);
            Setting63[ConstantTable.Get(78984)] = (uint)ConstantTable.Get(78988);
            Setting63[ConstantTable.Get(78992)] = (uint)ConstantTable.Get(78996);
            Setting64[ConstantTable.Get(79000)] = (uint)ConstantTable.Get(79004);
            Setting64[ConstantTable.Get(79008)] = (uint)ConstantTable.Get(79012);
            // Setting65 is the last unconditional pair before the branch. Its value comes from
            // 79028, and the comparison below reads the next two offsets, 79032 and 79036.
            Setting65[ConstantTable.Get(79016)] = (uint)ConstantTable.Get(79020);
            Setting65[ConstantTable.Get(79024)] = (uint)ConstantTable.Get(79028);
            // This is the only place the variant parameter matters. It is compared for equality
            // against the two constants read at 79032 and 79036. If it matches either one, the
            // entry from 79040/79044 is written; any other variant takes the else entry from
            // 79048/79052.
            if (variant == ConstantTable.Get(79032) || variant == ConstantTable.Get(79036))
            {
                // Each branch writes exactly one Setting66 entry. Together with the unconditional
                // write after the branch, Setting66 gets two writes on either path, like every
                // other field here.
                Setting66[ConstantTable.Get(79040)] = (uint)ConstantTable.Get(79044);
            }
            else
            {
                // The else branch reads its own pair at 79048 and 79052, placed right after the
                // then-branch pair. Both pairs keep their slot in the sequence even though a
                // single call reads only one of them, so the offsets of the following statements
                // stay fixed.
                Setting66[ConstantTable.Get(79048)] = (uint)ConstantTable.Get(79052);
            }
            // This write runs after the branch whichever way it went. If its key equals the key
            // chosen in the branch, this value is the one left in Setting66.
            Setting66[ConstantTable.Get(79056)] = (uint)ConstantTable.Get(79060);
            // From Setting67 through Setting86 the plain two-write pattern resumes, with offsets
            // climbing by 8 per statement from 79064.
            Setting67[ConstantTable.Get(79064)] = (uint)ConstantTable.Get(79068);
            Setting67[ConstantTable.Get(79072)] = (uint)ConstantTable.Get(79076);
            Setting68[ConstantTable.Get(79080)] = (uint)ConstantTable.Get(79084);
            Setting68[ConstantTable.Get(79088)] = (uint)ConstantTable.Get(79092);
            Setting69[ConstantTable.Get(79096)] = (uint)ConstantTable.Get(79100);
            Setting69[ConstantTable.Get(79104)] = (uint)ConstantTable.Get(79108);
            Setting70[ConstantTable.Get(79112)] = (uint)ConstantTable.Get(79116);
            Setting70[ConstantTable.Get(79120)] = (uint)ConstantTable.Get(79124);
            Setting71[ConstantTable.Get(79128)] = (uint)ConstantTable.Get(79132);
            Setting71[ConstantTable.Get(79136)] = (uint)ConstantTable.Get(79140);
            Setting72[ConstantTable.Get(79144)] = (uint)ConstantTable.Get(79148);
            Setting72[ConstantTable.Get(79152)] = (uint)ConstantTable.Get(79156);
            Setting73[ConstantTable.Get(79160)] = (uint)ConstantTable.Get(79164);
            Setting73[ConstantTable.Get(79168)] = (uint)ConstantTable.Get(79172);
            Setting74[ConstantTable.Get(79176)] = (uint)ConstantTable.Get(79180);
            Setting74[ConstantTable.Get(79184)] = (uint)ConstantTable.Get(79188);
            Setting75[ConstantTable.Get(79192)] = (uint)ConstantTable.Get(79196);
            Setting75[ConstantTable.Get(79200)] = (uint)ConstantTable.Get(79204);
            Setting76[ConstantTable.Get(79208)] = (uint)ConstantTable.Get(79212);
            Setting76[ConstantTable.Get(79216)] = (uint)ConstantTable.Get(79220);
            Setting77[ConstantTable.Get(79224)] = (uint)ConstantTable.Get(79228);
            Setting77[ConstantTable.Get(79232)] = (uint)ConstantTable.Get(79236);
            Setting78[ConstantTable.Get(79240)] = (uint)ConstantTable.Get(79244);
            Setting78[ConstantTable.Get(79248)] = (uint)ConstantTable.Get(79252);
            Setting79[ConstantTable.Get(79256)] = (uint)ConstantTable.Get(79260);
            Setting79[ConstantTable.Get(79264)] = (uint)ConstantTable.Get(79268);
            Setting80[ConstantTable.Get(79272)] = (uint)ConstantTable.Get(79276);
            Setting80[ConstantTable.Get(79280)] = (uint)ConstantTable.Get(79284);
            Setting81[ConstantTable.Get(79288)] = (uint)ConstantTable.Get(79292);
            Setting81[ConstantTable.Get(79296)] = (uint)ConstantTable.Get(79300);
            Setting82[ConstantTable.Get(79304)] = (uint)ConstantTable.Get(79308);
            Setting82[ConstantTable.Get(79312)] = (uint)ConstantTable.Get(79316);
            Setting83[ConstantTable.Get(79320)] = (uint)ConstantTable.Get(79324);
            Setting83[ConstantTable.Get(79328)] = (uint)ConstantTable.Get(79332);
            Setting84[ConstantTable.Get(79336)] = (uint)ConstantTable.Get(79340);
            Setting84[ConstantTable.Get(79344)] = (uint)ConstantTable.Get(79348);
            Setting85[ConstantTable.Get(79352)] = (uint)ConstantTable.Get(79356);
            Setting85[ConstantTable.Get(79360)] = (uint)ConstantTable.Get(79364);
            Setting86[ConstantTable.Get(79368)] = (uint)ConstantTable.Get(79372);
            Setting86[ConstantTable.Get(79376)] = (uint)ConstantTable.Get(79380);
            // Values is filled the same way as the Setting fields, with keys read from 79384 and
            // 79392 and values from 79388 and 79396.
            Values[ConstantTable.Get(79384)] = (uint)ConstantTable.Get(79388);
            Values[ConstantTable.Get(79392)] = (uint)ConstantTable.Get(79396);
            // Setting87 closes the sequence. Its last value comes from 79412, the highest offset
            // read in this method, so the next slot in this method's layout would begin at 79416.
            Setting87[ConstantTable.Get(79400)] = (uint)ConstantTable.Get(79404);
            Setting87[ConstantTable.Get(79408)] = (uint)ConstantTable.Get(79412);

        }
    }
}
