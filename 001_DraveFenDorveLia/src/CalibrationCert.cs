/*
 * Builds the starting state of a calibration certificate report, which is a partial class deriving
 * from BaseReport. The constructor fills fixed string tables keyed by point count: CalPoints1 to
 * CalPoints9, Deviations1 to Deviations8, and one-point humidity tables. It then creates four
 * empty working lists and clears the identity fields and flags. Finally it sets the thread
 * culture, then runs InitializeDoc and InitializeComponent in that order.
 */
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;

namespace DraveFen.DorveLia
{
	public partial class CalibrationCert : BaseReport
		{
        public CalibrationCert()
        {
            #region Set up lists
            // Each CalPointsN table holds six strings, except CalPoints5, which holds one; N
            // matches the point count in its trailing comment.
            CalPoints1 = new List<string> // one point
            {
                "mmm",
                "www",
                "sss",
                "sss",
                "ooo",
                "mmm"
            };
            CalPoints2 = new List<string> // two points
            {
                "tttt",
                "www",
                "ddd",
                "zzz",
                "qqq",
                "tttt"
            };
            CalPoints3 = new List<string> // three points
            {
                "fff",
                "ccc",
                "nnn",
                "nnn",
                "nnn",
                "fff"
            };
            CalPoints4 = new List<string> // four points
            {
                "ffff",
                "ccc",
                "zzzz",
                "zzz",
                "rrr",
                "ffff"
            };
            CalPoints5 = new List<string> // five points
            {
                "rrrr"
            };
            CalPoints6 = new List<string> // six points
            {
                "fff",
                "ccc",
                "nnn",
                "nnn",
                "fff",
                "ooo"
            };
            CalPoints7 = new List<string> // seven points
            {
                "tttt",
                "www",
                "ddd",
                "zzz",
                "qq",
                "ttt"
            };
            CalPoints8 = new List<string> // eight points
            {
                "qqqq",
                "nnnn",
                "mmmm",
                "mmmm",
                "mmmm",
                "qqqq"
            };
            CalPoints9 = new List<string> // nine points
            {
                "fff",
                "ccc",
                "nnn",
                "nnn",
                "fff",
                "qqq"
            };




            // Deviations1 to Deviations8 follow the same numbering as the calibration tables; each
            // holds six strings, except Deviations4, which holds one.
            Deviations1 = new List<string> // one point
            {
                "rrr",
                "sss",
                "sss",
                "sss",
                "sss",
                "rrr"
            };
            Deviations2 = new List<string> // two points
            {
                "hhh",
                "sss",
                "sss",
                "sss",
                "hhh",
                "hhh"
            };
            Deviations3 = new List<string> // three points
            {
                "hhh",
                "sss",
                "sss",
                "sss",
                "hhh",
                "hhh"
            };
            Deviations4 = new List<string>  // four points
            {
                "sss"
            };
            Deviations5 = new List<string> // five points
            {
                "sss",
                "sss",
                "sss",
                "sss",
                "rrr",
                "sss"

            };
            Deviations6 = new List<string> // six points
            {
                "rrr",
                "sss",
                "sss",
                "sss",
                "rrr",
                "rrr"
            };
            Deviations7 = new List<string> // seven points
            {
                "hhh",
                "sss",
                "sss",
                "sss",
                "hhh",
                "hhh"
            };
            Deviations8 = new List<string> // eight points
            {
                "hhh",
                "sss",
                "sss",
                "sss",
                "rrr",
                "rrr"
            };



            // The humidity tables hold three strings each, and only a one-point version of each is
            // defined.
            HumCalPoints1 = new List<string> // one point
            {
            "uuu",
            "vvv" ,
            "vvv"
            };

            HumDeviations1 = new List<string> // one point
            {
            "vvv",
            "vvv" ,
            "vvv"
            };


            #endregion

            // These working lists start empty and are separate instances from the fixed tables
            // above, so adding to them leaves those tables unchanged.
            calPoints = new List<string>();
            deviations = new List<string>();


            humcalPoints = new List<string>();
            humdeviations = new List<string>();

               


            // An exception from any step below skips the remaining steps but is not rethrown, so
            // the constructor still returns an object.
            try
            {
                // Each new report starts with an empty serial number and logger model, and with
                // the humidity, probe, not-available and recalibrated flags all off.
                SerialNumber = "";
                LoggerModel = "";

                isHumidity = false;
                isProbe = false;
                notAvailable = false;
                recalibrated = false;


                // Both cultures are set on the current thread before the two initialisers run, so
                // culture-sensitive formatting inside them uses these settings. The thread keeps
                // these cultures after the constructor returns.
                Thread.CurrentThread.CurrentCulture = InternalConstants.Culture;
                Thread.CurrentThread.CurrentUICulture = InternalConstants.WindowsCulture;

                InitializeDoc();

                InitializeComponent();
            }
            catch
            {
            }
        }
	}
}
