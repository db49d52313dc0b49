/*
 * Fixed-point number: the value times 256 is kept in the int iValue, so each step is 1/256.
 * Constructors and implicit conversions build values from int, float and double, and explicit
 * casts read them back. The operators do arithmetic on the raw ints, widening to long where
 * scaling could overflow. The letter-named and readable static methods below only forward to these
 * members, and the resolution helpers read Stage's static scale factors.
 */
using System;
using UnityEngine;

namespace A {
  public struct XP  {

    /// <summary>
    /// Raw scaled value: 1.0 is 256 and -1.5 is -384; ints beyond about plus or minus 8388607
    /// overflow when shifted in.
    /// </summary>
    public int iValue;

    public static readonly int FixShiftBits;
    public static readonly int FixShiftNum;
    public static readonly float FixShiftNumInv;
    public static readonly double FixShiftNumInvD;

    public XP( int iValue ) { this.iValue = iValue << FixShiftBits; }
    /// <summary>
    /// With bFloatConvert true the argument is taken as the raw value, e.g. (384, true) is 1.5;
    /// otherwise it is shifted like the int constructor.
    /// </summary>
    public XP( int iValue, bool bFloatConvert ) { this.iValue = bFloatConvert ? ( iValue ) : ( iValue << FixShiftBits ); }
    public XP( XP value ) { this.iValue = value.iValue; }
    /// <summary>
    /// Rounds to the nearest 1/256: 0.1f gives RoundToInt(25.6) = 26, which reads back as
    /// 0.1015625.
    /// </summary>
    public XP( float fValue ) { this.iValue = UnityEngine.Mathf.RoundToInt( fValue * Convert.ToSingle( XP.FixShiftNum ) ); }
    public XP( double dfValue ) { this.iValue = UnityEngine.Mathf.RoundToInt( ( float)dfValue * Convert.ToSingle( XP.FixShiftNum ) ); }

    static XP() {
      FixShiftBits = 8;
      FixShiftNum = 1 << FixShiftBits;
      FixShiftNumInv = Convert.ToSingle(1) / FixShiftNum;
      FixShiftNumInvD = Convert.ToDouble(1) / FixShiftNum;

      // Stored raw, not shifted, so Max is 30000/256 = 117.1875 and Min is its negative.
      Reset = new XP( 30000, true );
      Min = new XP( -30000, true );
      Max = new XP( 30000, true );
    }

    /// <summary>
    /// The arithmetic shift floors toward negative infinity, so -1.5 (raw -384) gives -2, not -1.
    /// </summary>
    public int ToInt() { return iValue >> FixShiftBits; }
    public float ToFloat() { return Convert.ToSingle( iValue ) * FixShiftNumInv; }
    public double ToDouble() { return Convert.ToDouble( iValue ) * FixShiftNumInvD; }

    public override bool Equals( object obj ) { return obj is XP ? ( (XP)obj ).iValue == iValue : false; }
    public override int GetHashCode() { return iValue.GetHashCode(); }
    public override string ToString() { return this.ToDouble().ToString( Global.Consts.FloatPointDigitCountPattern ); }
    public string ToString( string str ) { return this.ToDouble().ToString( str ); }

    public static XP FromString( string str ) {
      XP xp = new XP( Single.Parse( str ) );

      return xp;
    }

    public static bool FromString( string str, out XP xp ) {
      float fValue;
      // When parsing fails TryParse leaves fValue at 0, so xp becomes zero and false is returned.
      bool bRet = float.TryParse( str, out fValue );

      xp = new XP( fValue );

      return bRet;
    }


    public static readonly XP Reset;
    public static readonly XP Min;
    public static readonly XP Max;

    public static explicit operator double( XP value ) { return value.ToDouble(); }
    public static implicit operator XP( double value ) { return new XP( value ); }

    public static explicit operator float( XP value ) { return value.ToFloat(); }
    public static implicit operator XP( float value ) { return new XP( value ); }

    public static explicit operator int( XP value ) { return value.ToInt(); }
    public static implicit operator XP( int value ) { return new XP( value ); }

    /// <summary>
    /// The raw product carries 16 fractional bits, so it is shifted back by 8: 1.5 * 3 is 384 * 768
    /// = 294912, and &gt;&gt; 8 gives 1152 = 4.5. Results beyond int range are truncated by the
    /// cast.
    /// </summary>
    public static XP operator *( XP op1, XP op2 ) {
      XP result = op1;
      long tempresult = (long)op1.iValue * (long)op2.iValue;

      result.iValue = (int)( tempresult >> FixShiftBits );
      return result;
    }

    public static XP operator /( XP Op1, XP Op2 ) {
      XP result = Op1;
      // The dividend is pre-shifted so the quotient keeps 8 fractional bits: 3 / 1.5 is (768 << 8)
      // / 384 = 512 = 2.0. A zero divisor throws DivideByZeroException from the long division.
      long tempresult = (long)Op1.iValue << XP.FixShiftBits;
      long Top = (long)tempresult/ (long)Op2.iValue;
      int top32 = (int)Top;
      result.iValue = top32;

      return result;
    }

    public static XP operator +( XP op1, XP op2 ) {
      XP result = op1;
      result.iValue += op2.iValue;
      return result;
    }

    public static XP operator -( XP op1, XP op2 ) {
      XP result = op1;
      result.iValue -= op2.iValue;
      return result;
    }

    public static XP operator -( XP op1 ) {
      XP result = op1;
      result.iValue = -result.iValue;
      return result;
    }

    /// <summary>
    /// Steps by exactly 1.0 (256 raw), leaving the fractional part unchanged.
    /// </summary>
    public static XP operator --( XP value ) {
      value.iValue -= FixShiftNum;
      return value;
    }

    public static XP operator +( XP op1 ) { return op1; }

    public static XP operator ++( XP value ) {
      value.iValue += FixShiftNum;
      return value;
    }

    /// <summary>
    /// Equality and ordering compare raw values, so two numbers are equal only when they match to
    /// the same 1/256.
    /// </summary>
    public static Boolean operator ==( XP op1, XP op2 ) { return op1.iValue == op2.iValue; }
    public static Boolean operator !=( XP op1, XP op2 ) { return op1.iValue != op2.iValue; }
    public static Boolean operator <=( XP op1, XP op2 ) { return op1.iValue <= op2.iValue; }
    public static Boolean operator >=( XP op1, XP op2 ) { return op1.iValue >= op2.iValue; }
    public static Boolean operator <( XP op1, XP op2 ) { return op1.iValue <  op2.iValue; }
    public static Boolean operator >( XP op1, XP op2 ) { return op1.iValue >  op2.iValue; }

    // The letter names callers use for the members above. The
    // arithmetic forms C/D/E/F(XP, XP) share their names with the comparisons ==, !=, <=, >=,
    // which C# cannot hold in one type by return type alone; callers that compare use the
    // readable IsEqual, IsNotEqual, IsLessOrEqual and IsGreaterOrEqual below instead.
    public int cmg { get { return iValue; } set { iValue = value; } }
    public static int cmh { get { return FixShiftBits; } }
    public static int cmi { get { return FixShiftNum; } }
    public static XP cml { get { return Reset; } }
    public static XP cmm { get { return Max; } }
    public static XP cmn { get { return Min; } }

    public float dfh() { return ToFloat(); }
    public double dfi() { return ToDouble(); }
    public static XP dfj( string str ) { return FromString( str ); }
    public string C( string str ) { return ToString( str ); }

    public static XP D( double value ) { return value; }
    public static XP D( float value ) { return value; }
    public static XP D( int value ) { return value; }
    public static int C( XP value ) { return (int)value; }

    public static XP C( XP op1, XP op2 ) { return op1 * op2; }
    public static XP D( XP op1, XP op2 ) { return op1 / op2; }
    public static XP E( XP op1, XP op2 ) { return op1 + op2; }
    public static XP F( XP op1, XP op2 ) { return op1 - op2; }
    public static XP D( XP op1 ) { return -op1; }
    public static XP F( XP op1 ) { return +op1; }

    public static bool IsEqual( XP op1, XP op2 ) { return op1 == op2; }
    public static bool IsNotEqual( XP op1, XP op2 ) { return op1 != op2; }
    public static bool IsLessOrEqual( XP op1, XP op2 ) { return op1 <= op2; }
    public static bool IsGreaterOrEqual( XP op1, XP op2 ) { return op1 >= op2; }
    public static bool G( XP op1, XP op2 ) { return op1 < op2; }
    public static bool H( XP op1, XP op2 ) { return op1 > op2; }

    // The readable names other callers (Fixed, V2 ...) use.
    public static XP FromFloat( float value ) { return value; }
    public static XP FromDouble( double value ) { return value; }
    public static XP Fix( XP op1, XP op2 ) { return op1 * op2; }
    public static XP Add( XP op1, XP op2 ) { return op1 + op2; }
    public static XP Sub( XP op1, XP op2 ) { return op1 - op2; }
    public static bool Greater( XP op1, XP op2 ) { return op1 > op2; }
    public static bool GreaterOrEqual( XP op1, XP op2 ) { return op1 >= op2; }
    public float GetValue() { return ToFloat(); }

    // GuiController's names: ApplyAlignmentX scales a width by a
    // screen factor; RetrieveAtCurrentResolution scales a unit count by the screen's uniform
    // factor.
    public static XP ApplyAlignmentX( XP value, XP fix ) { return value * fix; }
    /// <summary>
    /// Needs Stage.InitResolution to have run; before that FixNoStretch is zero, and so is every
    /// result.
    /// </summary>
    public static XP RetrieveAtCurrentResolution( int value ) { return (XP)value * Stage.FixNoStretch; }

    // ChooseSide's and EndCampaignScreen's names. PerScreenUnitIPhone = FromFloat:
    // a caller passes Stage.ScreenWidth / divisor, and the screen factors (FixX, FixY) are applied
    // by Fix after it. Lazy moves a position by a y offset (the callers pass ...OffsetY * FixY).
    // C() = the whole number (ToInt), as SF shows remaining seconds.
    public static XP PerScreenUnitIPhone( float value ) { return FromFloat( value ); }
    /// <summary>
    /// Returns a new ZP that keeps position.cmr and adds offsetY to position.cms.
    /// </summary>
    public static ZP Lazy( ZP position, XP offsetY ) { return new ZP( position.cmr, position.cms + offsetY ); }
    /// <summary>
    /// Floors like ToInt, e.g. 2.9 seconds shows as 2.
    /// </summary>
    public int C() { return ToInt(); }
  }
}
