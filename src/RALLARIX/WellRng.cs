/*
 * A WELL-style 512-bit generator, sharing one static 16-word state and index across every caller.
 * WELLINIT only picks a random start index with System.Random. Each WELLRNG512 call rewrites two
 * state words, moves the index back one place, mod 16, and returns the second word it wrote.
 */
namespace RALLARIX
{
	public class WellRng
	{
		private const int WELLRNG512_TB_NUM = 16;

		public WellRng()
		{
		}

		private static uint _index = 0;
		private static uint[] _state = new uint[]
		{
			0xD72DD2EE,0x4E048355,0x3903B3B1,0xA7672662,0x19B74776,0x88085AE6,0xFF0F6A44,0x66063BDC,
			0x4E6E77AB,0x49694743,0xAED16A3B,0xD9D65ADE,0x8F669EFE,0xF863AE68,0x166CCF21,0x616BFF7A,
		};
		
		public static void WELLINIT()
		{
			System.Random random = new System.Random();
			_index = (uint)random.Next(0, WELLRNG512_TB_NUM);
		}
		
		public static uint WELLRNG512()
		{
			uint al1 = 0;
			uint al2 = 0;
			uint ba1 = 0;
			uint ba2 = 0;
			uint re = 0;
			
			al1 = _state[_index];
			// The & 15 masks wrap the offsets within the 16-word table.
			al2 = _state[(_index + 13) & 15];
			ba1 = _state[(_index + 9) & 15];
			
			ba2 = al1 ^ al2 ^ (al1 << 16) ^ (al2 << 15);
			ba1 = ba1 ^ (ba1 >> 11);
			
			re = _state[_index] = ba1 ^ ba2;
			
			al1 = re;
			
			re = al1 ^ ((al1 << 5) & 0xda8c0d20);
			
			// Adding 15 and masking with 15 steps the index back by one, so 0 wraps to 15.
			_index = ((_index + 15) & 15);
			al1 = _state[_index];
			
			_state[_index] = (al1 ^ ba2 ^ re ^ (al1 << 2) ^ (ba2 << 18) ^ (ba1 << 28));
			
			return _state[_index];
		}
	}
}
