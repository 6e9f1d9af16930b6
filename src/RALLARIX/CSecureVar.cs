using System;

namespace RALLARIX
{
	/// <summary>
	/// Used by RALLARIX's secure variables
	/// </summary>
	public class CSecureVar<T> : CSecureVarBase where T : IConvertible
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public CSecureVar() : base()
		{
			// set memory type
			Initialize( typeof(T) );
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public CSecureVar( T value ) : base()
		{
			// set memory type
			Initialize( typeof(T) );

			// input value
			Set( value );
		}

		/// <summary>
		/// Set value
		/// </summary>
		public bool Set( T value )
		{
			// size cannot exceed 8 bytes
			if( m_nTypeSize > 8 )
				return false;

			// convert value
			byte[] kBuff;
			
			// Floats and doubles keep their own bit layout; every other type is widened to a
			// 64-bit integer, so the buffer handed to SetValue is 4 bytes for float and 8 for all
			// else.
			if( typeof(T).Equals(typeof(System.Single)) )
			{
				// float
				float origin = Convert.ToSingle(value);
				kBuff = BitConverter.GetBytes(origin);
			}
			else if( typeof(T).Equals(typeof(System.Double)) )
			{
				// double
				double origin = Convert.ToDouble(value);
				kBuff = BitConverter.GetBytes(origin);
			}
			else if( typeof(T).Equals(typeof(System.UInt64)) )
			{
				// unsigned long, kept bit for bit
				long origin = unchecked((long)Convert.ToUInt64(value));
				kBuff = BitConverter.GetBytes(origin);
			}
			else
			{
				// integer, long
				long origin = Convert.ToInt64(value);
				kBuff = BitConverter.GetBytes(origin);
			}

			// copy converted data
			return SetValue( kBuff, kBuff.Length );
		}

		/// <summary>
		/// Get value
		/// </summary>
		public T Get()
		{
			// Eight bytes fit the widest stored value; narrower types read from the start of the
			// buffer, which relies on little-endian layout for widened integers.
			byte[] kBuff = new byte[8];
			GetValue( kBuff, kBuff.Length );

			// convert result
			switch( m_nTypeSize )
			{
			// One-byte types other than bool and sbyte are read through a 16-bit conversion, which takes the
			// next byte as well.
			case 1:
				if( typeof(T).Equals(typeof(System.Boolean)) )
					return ConvertBool(kBuff);
				else if( typeof(T).Equals(typeof(System.SByte)) )
					return (T)System.Convert.ChangeType( unchecked((sbyte)kBuff[0]), typeof(T) );
				else
					return ConvertInt16(kBuff);
			case 2:
				if( typeof(T).Equals(typeof(System.UInt16)) || typeof(T).Equals(typeof(System.Char)) )
					return (T)System.Convert.ChangeType( BitConverter.ToUInt16( kBuff, 0 ), typeof(T) );
				else
					return ConvertInt16(kBuff);
			case 4:
				if( typeof(T).Equals(typeof(System.Single)) )
					return ConvertFloat(kBuff);
				else if( typeof(T).Equals(typeof(System.UInt32)) )
					return (T)System.Convert.ChangeType( BitConverter.ToUInt32( kBuff, 0 ), typeof(T) );
				else
					return ConvertInt32(kBuff);
			case 8:
				if( typeof(T).Equals(typeof(System.Double)) )
					return ConvertDouble(kBuff);
				else if( typeof(T).Equals(typeof(System.UInt64)) )
					return (T)System.Convert.ChangeType( BitConverter.ToUInt64( kBuff, 0 ), typeof(T) );
				else
					return ConvertInt64(kBuff);
			// Any other type size falls back to reading a 64-bit integer.
			default:
				return ConvertInt64(kBuff);
			}
		}

		/// <summary>
		/// Convert bool
		/// </summary>
		protected T ConvertBool( byte[] acBuff )
		{
			bool result = BitConverter.ToBoolean( acBuff, 0 );
			// ChangeType throws if the result does not fit T, for example a 64-bit value beyond
			// the range of a smaller T.
			return (T)System.Convert.ChangeType( result, typeof(T) );
		}

		/// <summary>
		/// Convert 16 bit integer
		/// </summary>
		protected T ConvertInt16( byte[] acBuff )
		{
			Int16 result = BitConverter.ToInt16( acBuff, 0 );
			return (T)System.Convert.ChangeType( result, typeof(T) );
		}

		/// <summary>
		/// Convert 32 bit integer
		/// </summary>
		protected T ConvertInt32( byte[] acBuff )
		{
			Int32 result = BitConverter.ToInt32( acBuff, 0 );
			return (T)System.Convert.ChangeType( result, typeof(T) );
		}

		/// <summary>
		/// Convert 64 bit integer
		/// </summary>
		protected T ConvertInt64( byte[] acBuff )
		{
			Int64 result = BitConverter.ToInt64( acBuff, 0 );
			return (T)System.Convert.ChangeType( result, typeof(T) );
		}

		/// <summary>
		/// Convert float
		/// </summary>
		protected T ConvertFloat( byte[] acBuff )
		{
			Single result = BitConverter.ToSingle( acBuff, 0 );
			return (T)System.Convert.ChangeType( result, typeof(T) );
		}

		/// <summary>
		/// Convert double
		/// </summary>
		protected T ConvertDouble( byte[] acBuff )
		{
			Double result = BitConverter.ToDouble( acBuff, 0 );
			return (T)System.Convert.ChangeType( result, typeof(T) );
		}
	}
}
