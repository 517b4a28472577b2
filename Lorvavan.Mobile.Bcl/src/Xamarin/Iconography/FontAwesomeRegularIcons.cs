/*
 * Supplies a set of one-character strings, each a code point in the Unicode Private Use Area,
 * named for the icon it is expected to show. Nothing here draws anything. A string shows as an
 * icon only when it is placed in a text element whose font maps that code point; in a font that
 * does not, the same character appears as a fallback glyph or an empty box. The members are public
 * const fields on a static class, so they are read as FontAwesomeRegularIcons.FAR_X with no
 * instance and no shared mutable state.
 */
using System;

namespace Lorvavan.Mobile.Bcl.Xamarin.Iconography
{
    /// <summary>
    /// Because every member is const, the compiler copies each value into any assembly that uses
    /// it, so a changed code point here reaches a consumer only after that consumer is rebuilt.
    /// Being const also lets these fields appear in attribute arguments, switch case labels and
    /// other constant expressions.
    /// </summary>
    public static class FontAwesomeRegularIcons
    {
        
        /// <summary>
        /// Each value is a single UTF-16 char below U+FFFF, so the string's Length is 1 and no
        /// surrogate pair is involved; here the string holds the one char 0xF2B9.
        /// </summary>
        public  const  String  FAR_ADDRESS_BOOK="\uf2b9";
        
        public  const  String  FAR_ADDRESS_CARD="\uf2bb";
        
        public  const  String  FAR_ANGRY="\uf556";
        
        public  const  String  FAR_ARROW_ALT_CIRCLE_DOWN="\uf358";
        
        public  const  String  FAR_ARROW_ALT_CIRCLE_LEFT="\uf359";
        
        public  const  String  FAR_ARROW_ALT_CIRCLE_RIGHT="\uf35a";
        
        public  const  String  FAR_ARROW_ALT_CIRCLE_UP="\uf35b";
        
        /// <summary>
        /// Because the values are ordinary strings, they can be concatenated with text: FAR_BELL +
        /// " 3" has Length 3 (the icon char, a space and a digit). The result renders as intended
        /// only if one font covers both the icon and the digits; otherwise the parts must go in
        /// separately styled spans.
        /// </summary>
        public  const  String  FAR_BELL="\uf0f3";
        
        public  const  String  FAR_BELL_SLASH="\uf1f6";
        
        public  const  String  FAR_BOOKMARK="\uf02e";
        
        public  const  String  FAR_BUILDING="\uf1ad";
        
        public  const  String  FAR_CALENDAR="\uf133";
        
        public  const  String  FAR_CALENDAR_ALT="\uf073";
        
        public  const  String  FAR_CALENDAR_CHECK="\uf274";
        
        public  const  String  FAR_CALENDAR_MINUS="\uf272";
        
        public  const  String  FAR_CALENDAR_PLUS="\uf271";
        
        /// <summary>
        /// The calendar constants do not follow name order in value: FAR_CALENDAR_ALT is 0xF073
        /// while FAR_CALENDAR_PLUS is 0xF271. A related icon therefore cannot be reached by
        /// arithmetic on another constant.
        /// </summary>
        public  const  String  FAR_CALENDAR_TIMES="\uf273";
        
        public  const  String  FAR_CARET_SQUARE_DOWN="\uf150";
        
        public  const  String  FAR_CARET_SQUARE_LEFT="\uf191";
        
        public  const  String  FAR_CARET_SQUARE_RIGHT="\uf152";
        
        public  const  String  FAR_CARET_SQUARE_UP="\uf151";
        
        public  const  String  FAR_CHART_BAR="\uf080";
        
        public  const  String  FAR_CHECK_CIRCLE="\uf058";
        
        public  const  String  FAR_CHECK_SQUARE="\uf14a";
        
        /// <summary>
        /// FAR_CIRCLE (0xF111) and FAR_DOT_CIRCLE (0xF192) are unrelated code points; the shared
        /// word in the names is the only thing grouping them.
        /// </summary>
        public  const  String  FAR_CIRCLE="\uf111";
        
        public  const  String  FAR_CLIPBOARD="\uf328";
        
        public  const  String  FAR_CLOCK="\uf017";
        
        public  const  String  FAR_CLONE="\uf24d";
        
        public  const  String  FAR_CLOSED_CAPTIONING="\uf20a";
        
        public  const  String  FAR_COMMENT="\uf075";
        
        public  const  String  FAR_COMMENT_ALT="\uf27a";
        
        public  const  String  FAR_COMMENT_DOTS="\uf4ad";
        
        public  const  String  FAR_COMMENTS="\uf086";
        
        public  const  String  FAR_COMPASS="\uf14e";
        
        public  const  String  FAR_COPY="\uf0c5";
        
        public  const  String  FAR_COPYRIGHT="\uf1f9";
        
        public  const  String  FAR_CREDIT_CARD="\uf09d";
        
        public  const  String  FAR_DIZZY="\uf567";
        
        public  const  String  FAR_DOT_CIRCLE="\uf192";
        
        public  const  String  FAR_EDIT="\uf044";
        
        public  const  String  FAR_ENVELOPE="\uf0e0";
        
        public  const  String  FAR_ENVELOPE_OPEN="\uf2b6";
        
        public  const  String  FAR_EYE="\uf06e";
        
        public  const  String  FAR_EYE_SLASH="\uf070";
        
        public  const  String  FAR_FILE="\uf15b";
        
        public  const  String  FAR_FILE_ALT="\uf15c";
        
        public  const  String  FAR_FILE_ARCHIVE="\uf1c6";
        
        public  const  String  FAR_FILE_AUDIO="\uf1c7";
        
        public  const  String  FAR_FILE_CODE="\uf1c9";
        
        public  const  String  FAR_FILE_EXCEL="\uf1c3";
        
        public  const  String  FAR_FILE_IMAGE="\uf1c5";
        
        public  const  String  FAR_FILE_PDF="\uf1c1";
        
        public  const  String  FAR_FILE_POWERPOINT="\uf1c4";
        
        public  const  String  FAR_FILE_VIDEO="\uf1c8";
        
        public  const  String  FAR_FILE_WORD="\uf1c2";
        
        public  const  String  FAR_FLAG="\uf024";
        
        public  const  String  FAR_FLUSHED="\uf579";
        
        public  const  String  FAR_FOLDER="\uf07b";
        
        public  const  String  FAR_FOLDER_OPEN="\uf07c";
        
        public  const  String  FAR_FONT_AWESOME_LOGO_FULL="\uf4e6";
        
        public  const  String  FAR_FROWN="\uf119";
        
        public  const  String  FAR_FROWN_OPEN="\uf57a";
        
        public  const  String  FAR_FUTBOL="\uf1e3";
        
        public  const  String  FAR_GEM="\uf3a5";
        
        public  const  String  FAR_GRIMACE="\uf57f";
        
        /// <summary>
        /// The FAR_GRIN family is one of the few runs of consecutive code points, 0xF580 through
        /// 0xF58C, and follows the same order as the names.
        /// </summary>
        public  const  String  FAR_GRIN="\uf580";
        
        public  const  String  FAR_GRIN_ALT="\uf581";
        
        public  const  String  FAR_GRIN_BEAM="\uf582";
        
        public  const  String  FAR_GRIN_BEAM_SWEAT="\uf583";
        
        public  const  String  FAR_GRIN_HEARTS="\uf584";
        
        public  const  String  FAR_GRIN_SQUINT="\uf585";
        
        public  const  String  FAR_GRIN_SQUINT_TEARS="\uf586";
        
        public  const  String  FAR_GRIN_STARS="\uf587";
        
        public  const  String  FAR_GRIN_TEARS="\uf588";
        
        public  const  String  FAR_GRIN_TONGUE="\uf589";
        
        public  const  String  FAR_GRIN_TONGUE_SQUINT="\uf58a";
        
        public  const  String  FAR_GRIN_TONGUE_WINK="\uf58b";
        
        public  const  String  FAR_GRIN_WINK="\uf58c";
        
        public  const  String  FAR_HAND_LIZARD="\uf258";
        
        public  const  String  FAR_HAND_PAPER="\uf256";
        
        public  const  String  FAR_HAND_PEACE="\uf25b";
        
        /// <summary>
        /// The fields are ordered by name, not by value. These four direction variants hold 0xF0A7,
        /// 0xF0A5, 0xF0A4 and 0xF0A6, so code that needs them indexed by direction must map each
        /// one explicitly rather than add an offset to one of them.
        /// </summary>
        public  const  String  FAR_HAND_POINT_DOWN="\uf0a7";
        
        public  const  String  FAR_HAND_POINT_LEFT="\uf0a5";
        
        public  const  String  FAR_HAND_POINT_RIGHT="\uf0a4";
        
        public  const  String  FAR_HAND_POINT_UP="\uf0a6";
        
        public  const  String  FAR_HAND_POINTER="\uf25a";
        
        public  const  String  FAR_HAND_ROCK="\uf255";
        
        public  const  String  FAR_HAND_SCISSORS="\uf257";
        
        public  const  String  FAR_HAND_SPOCK="\uf259";
        
        public  const  String  FAR_HANDSHAKE="\uf2b5";
        
        public  const  String  FAR_HDD="\uf0a0";
        
        public  const  String  FAR_HEART="\uf004";
        
        public  const  String  FAR_HOSPITAL="\uf0f8";
        
        public  const  String  FAR_HOURGLASS="\uf254";
        
        public  const  String  FAR_ID_BADGE="\uf2c1";
        
        public  const  String  FAR_ID_CARD="\uf2c2";
        
        public  const  String  FAR_IMAGE="\uf03e";
        
        public  const  String  FAR_IMAGES="\uf302";
        
        public  const  String  FAR_KEYBOARD="\uf11c";
        
        public  const  String  FAR_KISS="\uf596";
        
        public  const  String  FAR_KISS_BEAM="\uf597";
        
        public  const  String  FAR_KISS_WINK_HEART="\uf598";
        
        /// <summary>
        /// The FAR_LAUGH constants continue the run that starts at FAR_KISS, 0xF596 through 0xF59C,
        /// across the two name groups.
        /// </summary>
        public  const  String  FAR_LAUGH="\uf599";
        
        public  const  String  FAR_LAUGH_BEAM="\uf59a";
        
        public  const  String  FAR_LAUGH_SQUINT="\uf59b";
        
        public  const  String  FAR_LAUGH_WINK="\uf59c";
        
        public  const  String  FAR_LEMON="\uf094";
        
        public  const  String  FAR_LIFE_RING="\uf1cd";
        
        public  const  String  FAR_LIGHTBULB="\uf0eb";
        
        public  const  String  FAR_LIST_ALT="\uf022";
        
        public  const  String  FAR_MAP="\uf279";
        
        public  const  String  FAR_MEH="\uf11a";
        
        public  const  String  FAR_MEH_BLANK="\uf5a4";
        
        public  const  String  FAR_MEH_ROLLING_EYES="\uf5a5";
        
        public  const  String  FAR_MINUS_SQUARE="\uf146";
        
        public  const  String  FAR_MONEY_BILL_ALT="\uf3d1";
        
        public  const  String  FAR_MOON="\uf186";
        
        public  const  String  FAR_NEWSPAPER="\uf1ea";
        
        public  const  String  FAR_OBJECT_GROUP="\uf247";
        
        public  const  String  FAR_OBJECT_UNGROUP="\uf248";
        
        public  const  String  FAR_PAPER_PLANE="\uf1d8";
        
        public  const  String  FAR_PAUSE_CIRCLE="\uf28b";
        
        public  const  String  FAR_PLAY_CIRCLE="\uf144";
        
        public  const  String  FAR_PLUS_SQUARE="\uf0fe";
        
        public  const  String  FAR_QUESTION_CIRCLE="\uf059";
        
        public  const  String  FAR_REGISTERED="\uf25d";
        
        public  const  String  FAR_SAD_CRY="\uf5b3";
        
        public  const  String  FAR_SAD_TEAR="\uf5b4";
        
        public  const  String  FAR_SAVE="\uf0c7";
        
        public  const  String  FAR_SHARE_SQUARE="\uf14d";
        
        public  const  String  FAR_SMILE="\uf118";
        
        public  const  String  FAR_SMILE_BEAM="\uf5b8";
        
        public  const  String  FAR_SMILE_WINK="\uf4da";
        
        public  const  String  FAR_SNOWFLAKE="\uf2dc";
        
        public  const  String  FAR_SQUARE="\uf0c8";
        
        public  const  String  FAR_STAR="\uf005";
        
        /// <summary>
        /// FAR_STAR_HALF is a separate code point (0xF089), not a modifier applied to FAR_STAR. A
        /// rating display that mixes the two must draw both in the same font so that they match.
        /// </summary>
        public  const  String  FAR_STAR_HALF="\uf089";
        
        public  const  String  FAR_STICKY_NOTE="\uf249";
        
        public  const  String  FAR_STOP_CIRCLE="\uf28d";
        
        public  const  String  FAR_SUN="\uf185";
        
        public  const  String  FAR_SURPRISE="\uf5c2";
        
        /// <summary>
        /// FAR_THUMBS_DOWN (0xF165) sits one above FAR_THUMBS_UP (0xF164), the reverse of their
        /// order in this list.
        /// </summary>
        public  const  String  FAR_THUMBS_DOWN="\uf165";
        
        public  const  String  FAR_THUMBS_UP="\uf164";
        
        public  const  String  FAR_TIMES_CIRCLE="\uf057";
        
        public  const  String  FAR_TIRED="\uf5c8";
        
        public  const  String  FAR_TRASH_ALT="\uf2ed";
        
        public  const  String  FAR_USER="\uf007";
        
        public  const  String  FAR_USER_CIRCLE="\uf2bd";
        
        public  const  String  FAR_WINDOW_CLOSE="\uf410";
        
        public  const  String  FAR_WINDOW_MAXIMIZE="\uf2d0";
        
        public  const  String  FAR_WINDOW_MINIMIZE="\uf2d1";
        
        /// <summary>
        /// Maximize, minimize and restore hold adjacent values, 0xF2D0 to 0xF2D2, while
        /// FAR_WINDOW_CLOSE sits apart at 0xF410. Any loop over the window icons must list them by
        /// name rather than by range.
        /// </summary>
        public  const  String  FAR_WINDOW_RESTORE="\uf2d2";
    }
}
