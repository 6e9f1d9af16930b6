/*
 * Keeps a value of up to 8 bytes masked in memory. The bytes are XORed with a random 8-byte key
 * and stored in one of 20 slots, and each write moves to a different random slot while the retired
 * slot goes back to random filler. Initialize must run before SetValue or GetValue, since it sets
 * the type size and allocates the slots they use. When NotifyEvent is enabled, every write also
 * records a check copy, and every read compares against it and reports any mismatch.
 */
namespace RALLARIX
{
	public class CSecureVarBase
	{
		public CSecureVarBase()
		{
		}

		protected void Initialize(System.Type t)
		{
			// Only moves the shared generator's start index; its state table is not reseeded.
			WellRng.WELLINIT();

			// bool and char get fixed sizes of 1 and 2 bytes; other types use their marshalled
			// size.
			if(t.Equals(typeof(bool)))
			{
				m_nTypeSize = 1;
			}
			else if(t.Equals(typeof(char)))
			{
				m_nTypeSize = 2;
			}
			else
			{
				m_nTypeSize = System.Runtime.InteropServices.Marshal.SizeOf(t);
			}

			m_nActiveIndex = 0;
			m_nOldIndex = 0;

			m_abyDataXorKey = new byte[8];
			for(int i = 0; i < 8; i++)
			{
				m_abyDataXorKey[i] = (byte)GetRandom(0, 255);
			}

			m_byVerifXorKey = (byte)GetRandom(0, 255);

			AllocMem();

			SetMemInit(m_nTypeSize);
		}

		protected int GetRandom(int nMin, int nMax)
		{
			// Maps the generator's output by modulo. For example, GetRandom(0, 19) takes the
			// output mod 20, giving 0 to 19.
			return (int)(WellRng.WELLRNG512() % (nMax - nMin + 1)) + nMin;
		}

		protected int GetTickTime()
		{
			return System.Environment.TickCount;
		}

		protected bool AllocMem()
		{
			m_pstStrg = new DATA_STRG[20];
			
			for(int i = 0; i < 20; i++)
			{
				m_pstStrg[i].acStorage = new byte[8];
				m_pstStrg[i].acGarbage = new byte[8];
			}
			m_acVerifyStorage = new byte[8];
			
			return true;
		}

		/// <summary>
		/// Fills each slot's storage and filler with the same random bytes, so a retired slot goes
		/// back to bytes it already held. It then stores an all-zero value, so a read before any
		/// write gives zero. Sizes above 8 bytes are left uninitialised.
		/// </summary>
		protected void SetMemInit(int nTypeSize)
		{
			if(null == m_pstStrg || 8 < nTypeSize )
			{
				return;
			}
			
			for(int i = 0; i < 20; i++)
			{
				for(int j = 0; j < nTypeSize; j++)
				{
					byte unRawData = (byte)GetRandom(0, 255);
					m_pstStrg[i].acStorage[j] = unRawData;
					m_pstStrg[i].acGarbage[j] = unRawData;
				}
			}

			m_pstStrg[0].bActive = true;

			byte[] pBuff = new byte[8];
			SetValue(pBuff, pBuff.Length);
		}

		/// <summary>
		/// Draws up to 10 random slots, looking for one that is neither the current slot nor the
		/// last one retired. If all 10 draws fail, the last draw is used even if it matches one of
		/// them.
		/// </summary>
		protected void GetStrgIndexToSave(out int nIndex, out int nOldIndex)
		{
			nIndex = 0;
			nOldIndex = 0;
			
			int nCurrent = GetCurrentStrgIndex();
			int nLoopCount = 0;
			int nLoopIndex = 0;
			
			while(++nLoopCount <= 10)
			{
				nLoopIndex = GetRandom(0, 19);
				
				// 現在有効なIndexと前回使用したIndexではない
				if(nLoopIndex != nCurrent && nLoopIndex != m_nOldIndex)
				{
					// ランダムに生成したIndexで保存する
					break;
				}
			}
			
			// 次回アクセスした際に無効化するIndexを保存しておく
			m_nOldIndex = nCurrent;
			
			// 次回アクセスした際に無効化するIndex
			nOldIndex = nCurrent;
			
			// 次に保存すべきIndex
			nIndex = nLoopIndex;
		}

		protected int GetCurrentStrgIndex()
		{
			if(m_pstStrg[m_nActiveIndex].bActive)
			{
				return m_nActiveIndex;
			}
			
			for(int i = 0; i < 20; i++)
			{
				if(m_pstStrg[i].bActive)
				{
					return i;
				}
			}
			
			// 見つからなければ0を返す
			return 0;
		}

		/// <summary>
		/// Writes the masked bytes into a fresh slot and makes it active. The slot that was active
		/// before is restored to filler and deactivated, unless the same slot was picked again.
		/// Returns false only for a rejected size.
		/// </summary>
		protected bool SetValue(byte[] pBuff, int nBuffSize)
		{
			// バッファサイズが不正
			if(0 == nBuffSize || (8 < nBuffSize && m_nTypeSize > nBuffSize))
			{
				return false;
			}
		
			int nNextIndex = 0;
			int nOldIndex = 0;
			GetStrgIndexToSave(out nNextIndex, out nOldIndex);

			for(int i = 0; i < m_nTypeSize; i++)
			{
				m_pstStrg[nNextIndex].acStorage[i] = (byte)(pBuff[i] ^ m_abyDataXorKey[i]);
			}
			
			// 新しく保存したIndexを有効にする
			m_nActiveIndex						= nNextIndex;
			m_pstStrg[nNextIndex].bActive		= true;
			
			// アクセスしていないダミーのデータを初期化する
			if(nNextIndex != nOldIndex)
			{
				System.Buffer.BlockCopy(m_pstStrg[nOldIndex].acGarbage, 0, m_pstStrg[nOldIndex].acStorage, 0, m_nTypeSize);
				
				// 更新後は無効にしておく
				m_pstStrg[nOldIndex].bActive	= false;
			}
			
			if(NotifyEvent.bEnable)
			{
				SetIntegrityCheckValue(nNextIndex);
			}
			
			return true;
		}

		/// <summary>
		/// A failed check only raises the notification; the stored bytes are still unmasked into
		/// pBuff.
		/// </summary>
		protected void GetValue(byte[] pBuff, int nBuffSize)
		{
			if(0 == nBuffSize || (8 < nBuffSize && m_nTypeSize > nBuffSize))
			{ // バッファサイズが不正
				return;
			}

			int nIndex = GetCurrentStrgIndex();

			if(NotifyEvent.bEnable)
			{
				if(!VerifyValue(nIndex))
				{ // データ不一致は改竄されている
					NotifyEvent.NotifyFalsification();
				}
			}
			
			for(int i = 0; i < m_nTypeSize; i++)
			{
				pBuff[i] = (byte)(m_pstStrg[nIndex].acStorage[i] ^ m_abyDataXorKey[i]);
			}
		}

		/// <summary>
		/// The check copy is the stored bytes XORed with one key byte, so changing the slot without
		/// calling SetValue makes VerifyValue fail.
		/// </summary>
		protected void SetIntegrityCheckValue(int nActiveIndex)
		{
			for(int i = 0; i < m_nTypeSize; i++)
			{
				m_acVerifyStorage[i] = (byte)(m_pstStrg[nActiveIndex].acStorage[i] ^ m_byVerifXorKey);
			}
		}

		protected bool VerifyValue(int nActiveIndex)
		{
			for(int i = 0; i < m_nTypeSize; i++)
			{
				byte unRawData = (byte)(m_pstStrg[nActiveIndex].acStorage[i] ^ m_byVerifXorKey);
				if(unRawData != m_acVerifyStorage[i])
				{
					return false;
				}
			}
			
			return true;
		}
		
		public int 			m_nDataType;			// メモリに格納されているデータ型
		protected int		m_nActiveIndex;			// メモリの使用状態
		protected int		m_nOldIndex;			// 前回アクセスしたメモリの使用状態
		protected int		m_nTypeSize;			// データサイズ
		protected byte[]	m_abyDataXorKey;		// 攪乱用XORキー
		protected byte		m_byVerifXorKey;		// 検証用XORキー
		protected DATA_STRG[] m_pstStrg;			// ダミーデータ・値格納用メモリ
		protected byte[]	m_acVerifyStorage;		// 検証用メモリ
		protected WellRng	m_WellRng;				// 乱数
	}
}
