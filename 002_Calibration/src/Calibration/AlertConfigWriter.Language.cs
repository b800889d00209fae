/*
 * Converts a language setting to and from a short byte sequence for AlertConfigWriter.
 * ParseLanguage reads a byte list and picks a PDF_LANGUAGE value, and EncodeLanguage builds a
 * two-element byte list from such a value. All indexes, byte values and enum values come from
 * ConstantTable.GetInt32. The two methods share no state and can be called in any order.
 */
using System.Collections.Generic;

namespace Calibration {
    internal partial class AlertConfigWriter : BranchInstruction {
				   private DraveFen.SDK.DraveFenIO.PDF_LANGUAGE ParseLanguage(List<byte> bytes) {
					// Starts from a default language, so input that fails the length check or
					// matches no pattern still yields a value.
					DraveFen.SDK.DraveFenIO.PDF_LANGUAGE language = (DraveFen.SDK.DraveFenIO.PDF_LANGUAGE)ConstantTable.GetInt32(24604);
					// Guards the indexed reads below; a list not longer than this threshold keeps
					// the default.
					if (bytes.Count > ConstantTable.GetInt32(24608)) {
						// Each branch compares two positions with expected values, and the first
						// matching pair decides the language.
						if (bytes[ConstantTable.GetInt32(24612)] == ConstantTable.GetInt32(24616)
							&& bytes[ConstantTable.GetInt32(24620)] == ConstantTable.GetInt32(24624)) {
							language = (DraveFen.SDK.DraveFenIO.PDF_LANGUAGE)ConstantTable.GetInt32(24628);
						} else if (bytes[ConstantTable.GetInt32(24632)] == ConstantTable.GetInt32(24636)
							&& bytes[ConstantTable.GetInt32(24640)] == ConstantTable.GetInt32(24644)) {
							language = (DraveFen.SDK.DraveFenIO.PDF_LANGUAGE)ConstantTable.GetInt32(24648);
						} else if (bytes[ConstantTable.GetInt32(24652)] == ConstantTable.GetInt32(24656)
							&& bytes[ConstantTable.GetInt32(24660)] == ConstantTable.GetInt32(24664)) {
							language = (DraveFen.SDK.DraveFenIO.PDF_LANGUAGE)ConstantTable.GetInt32(24668);
						} else if (bytes[ConstantTable.GetInt32(24672)] == ConstantTable.GetInt32(24676)
							&& bytes[ConstantTable.GetInt32(24680)] == ConstantTable.GetInt32(24684)) {
							language = (DraveFen.SDK.DraveFenIO.PDF_LANGUAGE)ConstantTable.GetInt32(24688);
						} else if (bytes[ConstantTable.GetInt32(24692)] == ConstantTable.GetInt32(24696)
							&& bytes[ConstantTable.GetInt32(24700)] == ConstantTable.GetInt32(24704)) {
							language = (DraveFen.SDK.DraveFenIO.PDF_LANGUAGE)ConstantTable.GetInt32(24708);
						}
					}
					return language;
				} private List<byte> EncodeLanguage(DraveFen.SDK.DraveFenIO.PDF_LANGUAGE language) {
					// This default pair is returned unchanged when the language matches none of
					// the branches.
					List<byte> bytes = new List<byte>() { (byte)ConstantTable.GetInt32(24712), (byte)ConstantTable.GetInt32(24716) };
					if ((int)language == ConstantTable.GetInt32(24720)) {
						// A matched language overwrites entries of the fixed pair in place rather
						// than appending.
						bytes[ConstantTable.GetInt32(24724)] = (byte)ConstantTable.GetInt32(24728);
						bytes[ConstantTable.GetInt32(24732)] = (byte)ConstantTable.GetInt32(24736);
					} else if ((int)language == ConstantTable.GetInt32(24740)) {
						bytes[ConstantTable.GetInt32(24744)] = (byte)ConstantTable.GetInt32(24748);
						bytes[ConstantTable.GetInt32(24752)] = (byte)ConstantTable.GetInt32(24756);
					} else if ((int)language == ConstantTable.GetInt32(24760)) {
						bytes[ConstantTable.GetInt32(24764)] = (byte)ConstantTable.GetInt32(24768);
						bytes[ConstantTable.GetInt32(24772)] = (byte)ConstantTable.GetInt32(24776);
					} else if ((int)language == ConstantTable.GetInt32(24780)) {
						bytes[ConstantTable.GetInt32(24784)] = (byte)ConstantTable.GetInt32(24788);
						bytes[ConstantTable.GetInt32(24792)] = (byte)ConstantTable.GetInt32(24796);
					}
					return bytes;
				}}
}
