// Stand-in for the BigInteger replacement the game used: the scripts call `new BigInteger(string)`,
// which the framework's type lacks. Every operation is handed on to the framework's BigInteger.
extern alias sysnum;
using System.Globalization;
using Big = sysnum::System.Numerics.BigInteger;

namespace System.Numerics
{
	public struct BigInteger
	{
		readonly Big value;

		BigInteger(Big value) { this.value = value; }

		public BigInteger(string value) { this.value = Big.Parse(value, CultureInfo.InvariantCulture); }

		public static implicit operator BigInteger(int value) { return new BigInteger((Big)value); }

		public static implicit operator BigInteger(long value) { return new BigInteger((Big)value); }

		public static BigInteger operator +(BigInteger a, BigInteger b) { return new BigInteger(a.value + b.value); }

		public static BigInteger operator -(BigInteger a, BigInteger b) { return new BigInteger(a.value - b.value); }

		public static BigInteger operator *(BigInteger a, BigInteger b) { return new BigInteger(a.value * b.value); }

		public static BigInteger operator /(BigInteger a, BigInteger b) { return new BigInteger(a.value / b.value); }

		public static bool operator ==(BigInteger a, BigInteger b) { return a.value == b.value; }

		public static bool operator !=(BigInteger a, BigInteger b) { return a.value != b.value; }

		public static bool operator <(BigInteger a, BigInteger b) { return a.value < b.value; }

		public static bool operator >(BigInteger a, BigInteger b) { return a.value > b.value; }

		public static bool operator <=(BigInteger a, BigInteger b) { return a.value <= b.value; }

		public static bool operator >=(BigInteger a, BigInteger b) { return a.value >= b.value; }

		public override bool Equals(object obj) { return obj is BigInteger && ((BigInteger)obj).value == value; }

		public override int GetHashCode() { return value.GetHashCode(); }

		/// <summary>
		/// Formats with the invariant culture, unlike the framework's BigInteger, whose
		/// parameterless ToString() follows the current culture's number format.
		/// </summary>
		public override string ToString() { return value.ToString(CultureInfo.InvariantCulture); }
	}
}
