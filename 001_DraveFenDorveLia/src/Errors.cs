/*
 * Turns ERROR_CODES values, and in one overload a raw error string, into user-facing text and help
 * topic identifiers. Each method is a separate chain of if tests that casts the code to int,
 * compares it with numbers read from ConstantTable.GetEnumValue, and returns on the first match,
 * so branch order decides the result if two table entries ever yield the same number. Texts come
 * from ResourceManagerGetString.GetResource against InternalConstants.ResM with a key taken from
 * StringResources, and some pass through MessageFormatter.BuildMessage with a filler such as the
 * product name. The class keeps no state, and its methods differ mainly in their fallbacks: an
 * empty string, a generic message, the enum's own name or a default help topic.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using MimeKit;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using Telerik.WinControls.UI.Docking;
using Telerik.WinControls.UI.Export;
using DraveFen.SDK.DraveFenIO;
using Singletons;

namespace DraveFen.DorveLia
{
    /// <summary>
    /// Static and without fields, so no setup or call order is needed; results depend only on what
    /// ConstantTable, StringResources and the resource manager return at call time.
    /// </summary>
    internal static class Errors
    {
        /// <summary>
        /// Four codes share one title resource, and any other code gets string.Empty, so a caller
        /// that shows the result directly would display a blank caption.
        /// </summary>
        internal static string GetTitle(ERROR_CODES Error)
        {
            // The comparisons are joined with ||, so evaluation stops at the first code that
            // matches and the remaining table lookups are skipped.
            if ((int)Error == ConstantTable.GetEnumValue(151548) || (int)Error == ConstantTable.GetEnumValue(151552)
                || (int)Error == ConstantTable.GetEnumValue(151556) || (int)Error == ConstantTable.GetEnumValue(151560))
                return ResourceManagerGetString.GetResource(InternalConstants.ResM, StringResources.GetString(23238));

            return string.Empty;
        }

        /// <summary>
        /// Only four codes have a message here, and anything unmatched returns string.Empty rather
        /// than a generic text.
        /// </summary>
        internal static string GetMessage(ERROR_CODES Error)
        {
            if ((int)Error == ConstantTable.GetEnumValue(151568))
                return ResourceManagerGetString.GetResource(InternalConstants.ResM, StringResources.GetString(155857));

            if ((int)Error == ConstantTable.GetEnumValue(151572))
                return ResourceManagerGetString.GetResource(InternalConstants.ResM, StringResources.GetString(135299));

            // Uses the same resource key, second argument and empty filler as the second branch of
            // GetFriendlyError, so editing one call without the other lets the two texts drift
            // apart.
            if ((int)Error == ConstantTable.GetEnumValue(151576))
                return MessageFormatter.BuildMessage(ResourceManagerGetString.GetResource(InternalConstants.ResM, StringResources.GetString(155788)),
                    StringResources.GetString(155823), "");

            if ((int)Error == ConstantTable.GetEnumValue(151580))
                return ResourceManagerGetString.GetResource(InternalConstants.ResM, StringResources.GetString(155834));

            return string.Empty;
        }

        /// <summary>
        /// Each branch returns either a plain resource text or one formatted with BuildMessage;
        /// unlike GetTitle and GetMessage it does not fall back to string.Empty but to a generic
        /// message built with InternalConstants.ProductName.
        /// </summary>
        internal static string GetFriendlyError(ERROR_CODES ErrorCode)
        {
            if ((int)ErrorCode == ConstantTable.GetEnumValue(151584))
                return ResourceManagerGetString.GetResource(InternalConstants.ResM, StringResources.GetString(155888));

            if ((int)ErrorCode == ConstantTable.GetEnumValue(151588))
                return MessageFormatter.BuildMessage(ResourceManagerGetString.GetResource(InternalConstants.ResM, StringResources.GetString(155788)),
                    StringResources.GetString(155823), "");

            // The filler is itself composed by StringConcatThree.FormatMessage from ProductName, a
            // stored string and InternalConstants.ProgID, making this the only message in the
            // method that carries ProgID.
            if ((int)ErrorCode == ConstantTable.GetEnumValue(151592) || (int)ErrorCode == ConstantTable.GetEnumValue(151596))
                return MessageFormatter.BuildMessage(ResourceManagerGetString.GetResource(InternalConstants.ResM, StringResources.GetString(154201)),
                    StringResources.GetString(14765), StringConcatThree.FormatMessage(InternalConstants.ProductName, StringResources.GetString(17924), InternalConstants.ProgID));

            if ((int)ErrorCode == ConstantTable.GetEnumValue(151600))
                return ResourceManagerGetString.GetResource(InternalConstants.ResM, StringResources.GetString(154082));

            // Two codes share one text here; merging or splitting such pairs changes only which
            // codes show the same message.
            if ((int)ErrorCode == ConstantTable.GetEnumValue(151604) || (int)ErrorCode == ConstantTable.GetEnumValue(151608))
                return ResourceManagerGetString.GetResource(InternalConstants.ResM, StringResources.GetString(23156));

            if ((int)ErrorCode == ConstantTable.GetEnumValue(151612))
                return ResourceManagerGetString.GetResource(InternalConstants.ResM, StringResources.GetString(155921));

            if ((int)ErrorCode == ConstantTable.GetEnumValue(151616))
                return MessageFormatter.BuildMessage(ResourceManagerGetString.GetResource(InternalConstants.ResM, StringResources.GetString(17997)),
                    StringResources.GetString(14765), InternalConstants.ProductName);

            if ((int)ErrorCode == ConstantTable.GetEnumValue(151620))
                return MessageFormatter.BuildMessage(ResourceManagerGetString.GetResource(InternalConstants.ResM, StringResources.GetString(155960)),
                    StringResources.GetString(14765), InternalConstants.ProductName);

            // Builds its text with StringConcatFour.Combine instead of BuildMessage, so the result
            // depends on UserProfileInstanceGetter.Create() at call time.
            if ((int)ErrorCode == ConstantTable.GetEnumValue(151624))
                return StringConcatFour.Combine(ResourceManagerGetString.GetResource(InternalConstants.ResM, StringResources.GetString(135299)),
                    StringResources.GetString(37268), ObjectToStringConvert.Convert(UserProfileInstanceGetter.Create()), StringResources.GetString(43792));

            if ((int)ErrorCode == ConstantTable.GetEnumValue(151628))
                return ResourceManagerGetString.GetResource(InternalConstants.ResM, StringResources.GetString(155997));

            if ((int)ErrorCode == ConstantTable.GetEnumValue(151632))
                return ResourceManagerGetString.GetResource(InternalConstants.ResM, StringResources.GetString(14984));

            if ((int)ErrorCode == ConstantTable.GetEnumValue(151636))
                return ResourceManagerGetString.GetResource(InternalConstants.ResM, StringResources.GetString(17487));

            // This branch and the next read the identical key 153833, so two different codes
            // produce the same text.
            if ((int)ErrorCode == ConstantTable.GetEnumValue(151640))
                return ResourceManagerGetString.GetResource(InternalConstants.ResM, StringResources.GetString(153833));

            if ((int)ErrorCode == ConstantTable.GetEnumValue(151644))
                return ResourceManagerGetString.GetResource(InternalConstants.ResM, StringResources.GetString(153833));

            if ((int)ErrorCode == ConstantTable.GetEnumValue(151648))
                return MessageFormatter.BuildMessage(ResourceManagerGetString.GetResource(InternalConstants.ResM, StringResources.GetString(17887)),
                    StringResources.GetString(14765), InternalConstants.ProductName);

            // Default for every code that none of the branches above matched.
            return MessageFormatter.BuildMessage(ResourceManagerGetString.GetResource(InternalConstants.ResM, StringResources.GetString(156022)),
                StringResources.GetString(14765), InternalConstants.ProductName);
        }

        /// <summary>
        /// Classifies free-form error text instead of an enum value: it searches the string for
        /// stored substrings and picks one of two specific messages, otherwise the generic one.
        /// </summary>
        internal static string GetFriendlyError(string ErrorCode)
        {
            // Each FindIndex result is compared with > against a table value rather than a
            // literal, so whether a match at the very start of the string counts depends on that
            // value; either substring alone selects this message.
            if (StringIndexOfString.FindIndex(ErrorCode, StringResources.GetString(156045)) > ConstantTable.GetEnumValue(151652)
                || StringIndexOfString.FindIndex(ErrorCode, StringResources.GetString(156054)) > ConstantTable.GetEnumValue(151656))
                return MessageFormatter.BuildMessage(ResourceManagerGetString.GetResource(InternalConstants.ResM, StringResources.GetString(156063)),
                    StringResources.GetString(14765), InternalConstants.ProductName);

            // Tested only after the first pair fails, so text containing substrings from both
            // pairs yields the first message.
            if (StringIndexOfString.FindIndex(ErrorCode, StringResources.GetString(156088)) > ConstantTable.GetEnumValue(151660)
                || StringIndexOfString.FindIndex(ErrorCode, StringResources.GetString(156095)) > ConstantTable.GetEnumValue(151664))
                return MessageFormatter.BuildMessage(ResourceManagerGetString.GetResource(InternalConstants.ResM, StringResources.GetString(156104)),
                    StringResources.GetString(14765), InternalConstants.ProductName);

            // Same call as the enum overload's fallback, so both overloads show the same text for
            // input they do not recognise.
            return MessageFormatter.BuildMessage(ResourceManagerGetString.GetResource(InternalConstants.ResM, StringResources.GetString(156022)),
                StringResources.GetString(14765), InternalConstants.ProductName);
        }

        /// <summary>
        /// Maps codes to short texts, reusing several keys seen in GetTitle and GetFriendlyError;
        /// when no branch matches it returns ErrorCode.ToString(), which gives the member name, or
        /// the bare number for a value not defined in ERROR_CODES.
        /// </summary>
        internal static string GetShortError(ERROR_CODES ErrorCode)
        {
            // Passes an empty string as BuildMessage's last argument, where most other formatted
            // branches pass InternalConstants.ProductName.
            if ((int)ErrorCode == ConstantTable.GetEnumValue(151668))
                return MessageFormatter.BuildMessage(ResourceManagerGetString.GetResource(InternalConstants.ResM, StringResources.GetString(17415)),
                    StringResources.GetString(14765), "");

            if ((int)ErrorCode == ConstantTable.GetEnumValue(151672))
                return ResourceManagerGetString.GetResource(InternalConstants.ResM, StringResources.GetString(156131));

            if ((int)ErrorCode == ConstantTable.GetEnumValue(151676))
                return ResourceManagerGetString.GetResource(InternalConstants.ResM, StringResources.GetString(20189));

            if ((int)ErrorCode == ConstantTable.GetEnumValue(151680))
                return ResourceManagerGetString.GetResource(InternalConstants.ResM, StringResources.GetString(151407));

            if ((int)ErrorCode == ConstantTable.GetEnumValue(151684))
                return ResourceManagerGetString.GetResource(InternalConstants.ResM, StringResources.GetString(156170));

            if ((int)ErrorCode == ConstantTable.GetEnumValue(151688))
                return ResourceManagerGetString.GetResource(InternalConstants.ResM, StringResources.GetString(156205));

            if ((int)ErrorCode == ConstantTable.GetEnumValue(151692))
                return ResourceManagerGetString.GetResource(InternalConstants.ResM, StringResources.GetString(156240));

            if ((int)ErrorCode == ConstantTable.GetEnumValue(151696))
                return ResourceManagerGetString.GetResource(InternalConstants.ResM, StringResources.GetString(23238));

            // Same resource key and filler as the 151616 branch of GetFriendlyError, here shared
            // by two codes.
            if ((int)ErrorCode == ConstantTable.GetEnumValue(151700) || (int)ErrorCode == ConstantTable.GetEnumValue(151704))
                return MessageFormatter.BuildMessage(ResourceManagerGetString.GetResource(InternalConstants.ResM, StringResources.GetString(17997)),
                    StringResources.GetString(14765), InternalConstants.ProductName);

            // Returns the same text as the single-code branch reading key 156205 above, so three
            // codes in all share it.
            if ((int)ErrorCode == ConstantTable.GetEnumValue(151708) || (int)ErrorCode == ConstantTable.GetEnumValue(151712))
                return ResourceManagerGetString.GetResource(InternalConstants.ResM, StringResources.GetString(156205));

            if ((int)ErrorCode == ConstantTable.GetEnumValue(151716) || (int)ErrorCode == ConstantTable.GetEnumValue(151720))
                return MessageFormatter.BuildMessage(ResourceManagerGetString.GetResource(InternalConstants.ResM, StringResources.GetString(156277)),
                    StringResources.GetString(14765), InternalConstants.ProductName);

            if ((int)ErrorCode == ConstantTable.GetEnumValue(151724))
                return ResourceManagerGetString.GetResource(InternalConstants.ResM, StringResources.GetString(156316));

            if ((int)ErrorCode == ConstantTable.GetEnumValue(151728))
                return ResourceManagerGetString.GetResource(InternalConstants.ResM, StringResources.GetString(156341));

            if ((int)ErrorCode == ConstantTable.GetEnumValue(151732))
                return ResourceManagerGetString.GetResource(InternalConstants.ResM, StringResources.GetString(19997));

            if ((int)ErrorCode == ConstantTable.GetEnumValue(151736))
                return ResourceManagerGetString.GetResource(InternalConstants.ResM, StringResources.GetString(156390));

            if ((int)ErrorCode == ConstantTable.GetEnumValue(151740))
                return ResourceManagerGetString.GetResource(InternalConstants.ResM, StringResources.GetString(156419));

            if ((int)ErrorCode == ConstantTable.GetEnumValue(151744))
                return ResourceManagerGetString.GetResource(InternalConstants.ResM, StringResources.GetString(153814));

            // Uses the same resource key and product-name filler as the 151648 branch of
            // GetFriendlyError, so both methods word this text alike.
            if ((int)ErrorCode == ConstantTable.GetEnumValue(151748))
                return MessageFormatter.BuildMessage(ResourceManagerGetString.GetResource(InternalConstants.ResM, StringResources.GetString(17887)),
                    StringResources.GetString(14765), InternalConstants.ProductName);

            else return ErrorCode.ToString();
        }

        /// <summary>
        /// Both the compared codes and the returned topics are read from ConstantTable and cast, so
        /// the enum members involved can't be read from this code, and a table value outside
        /// HELP_TOPICS is cast without any exception.
        /// </summary>
        internal static HELP_TOPICS GetHelpID(ERROR_CODES ErrorCode)
        {
            if ((int)ErrorCode == ConstantTable.GetEnumValue(151752))
                return (HELP_TOPICS)ConstantTable.GetEnumValue(151756);

            if ((int)ErrorCode == ConstantTable.GetEnumValue(151760))
                return (HELP_TOPICS)ConstantTable.GetEnumValue(151764);

            // Two codes lead to one shared help topic; the pair at the later branch works the same
            // way.
            if ((int)ErrorCode == ConstantTable.GetEnumValue(151768) || (int)ErrorCode == ConstantTable.GetEnumValue(151772))
                return (HELP_TOPICS)ConstantTable.GetEnumValue(151776);

            if ((int)ErrorCode == ConstantTable.GetEnumValue(151780))
                return (HELP_TOPICS)ConstantTable.GetEnumValue(151784);

            if ((int)ErrorCode == ConstantTable.GetEnumValue(151788))
                return (HELP_TOPICS)ConstantTable.GetEnumValue(151792);

            if ((int)ErrorCode == ConstantTable.GetEnumValue(151796))
                return (HELP_TOPICS)ConstantTable.GetEnumValue(151800);

            if ((int)ErrorCode == ConstantTable.GetEnumValue(151804))
                return (HELP_TOPICS)ConstantTable.GetEnumValue(151808);

            if ((int)ErrorCode == ConstantTable.GetEnumValue(151812) || (int)ErrorCode == ConstantTable.GetEnumValue(151816))
                return (HELP_TOPICS)ConstantTable.GetEnumValue(151820);

            // Every unmatched code, including ones that have friendly or short texts above, gets
            // this default topic, so GetHelpID always returns a value for an unknown code.
            return (HELP_TOPICS)ConstantTable.GetEnumValue(151824);
        }
    }
}
