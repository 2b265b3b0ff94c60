using System.Globalization;

namespace Util {
    /// <summary>
    /// 通用工具方法
    /// </summary>
    public static class Utils {
        /// <summary>
        /// True for null and for the empty string.
        /// </summary>
        public static bool IsNullOrEmpty( string str ) {
            return str == null || str.Length == 0;
        }

        /// <summary>
        /// 字符串转整数; null, empty or non-integer text gives defValue.
        /// </summary>
        public static int StrToInt( string str, int defValue ) {
            int result;
            if( IsNullOrEmpty( str ) || !int.TryParse( str.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out result ) )
                return defValue;
            return result;
        }

        /// <summary>
        /// 字符串转浮点数; the decimal point is '.', whatever the machine's culture. Null, empty or
        /// non-numeric text gives defValue.
        /// </summary>
        public static float StrToFloat( string str, float defValue ) {
            float result;
            if( IsNullOrEmpty( str ) || !float.TryParse( str.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out result ) )
                return defValue;
            return result;
        }
    }
}
