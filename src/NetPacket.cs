/*
 * Defines the binary messages exchanged with the game server: each is a sealed Packet, nested in
 * NetPacket or BroadcastPacket, that pairs a short NetCode with a byte layout. Classes prefixed
 * C2S_ are outgoing. Their ReadFrom is empty, and WriteTo emits the fields through a BinaryWriter,
 * using NetUtils.WriteUTF for strings. Classes prefixed S2C_, and the broadcast classes, are
 * incoming. Their WriteTo is empty, and ReadFrom fills public fields from a BinaryReader,
 * sometimes handing off to NetMiniPlayer, GoodsDrop, MailItem or NetUtilsLogic. The layout is set
 * by the order of reads and writes, not by field declaration order, so each method must stay in
 * step with the server.
 */
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System;


/// <summary>
/// Only a container that groups the request and response classes; it holds no state of its own and
/// is never read or written itself.
/// </summary>
public class NetPacket
{
 	#region C2S_PlatformLogin
	public sealed class C2S_PlatformLogin : Packet
	{
		public string Username;	
		public string Password;		
		
		/// <summary>
		/// The returned number tags this message type on the wire and must match the value the
		/// server uses for it. The same number can appear on both a C2S_ and an S2C_ class, such as
		/// 10 and 11 here.
		/// </summary>
		public override short NetCode
		{
			get{ return 153; }
		}

        public override void ReadFrom(System.IO.BinaryReader ios)
		{
			
        }

        public override void WriteTo(System.IO.BinaryWriter ios)
		{
			// Strings go out in this order, each through NetUtils.WriteUTF. The third call always
			// writes string.Empty, so the body holds three string fields even though only two come
			// from this object.
			NetUtils.WriteUTF(this.Username,ref ios);
			NetUtils.WriteUTF(this.Password,ref ios);
			NetUtils.WriteUTF(string.Empty,ref ios);
        }
	}
	#endregion
 	#region S2C_PlatformLogin
	public sealed class S2C_PlatformLogin : Packet
	{		
		/// <summary>
		/// Always three slots. ReadFrom puts a new NetMiniPlayer into every slot, so after a read
		/// no entry is left null, even when the server lists fewer players.
		/// </summary>
		public NetMiniPlayer[] PlayerList = new NetMiniPlayer[3];
		
		
		public override short NetCode
		{
			get{ return 233; }
		}

        public override void ReadFrom(System.IO.BinaryReader ios)
		{
            // One unsigned byte gives how many player records follow, from 0 to 255.
            int serverPlayerCount = ios.ReadByte();
			// The loop runs over the three slots, not over the server count. With a count of 1,
			// slot 0 is deserialized and slots 1 and 2 receive default NetMiniPlayer objects. With
			// a count above 3, only three records are consumed from the reader.
			for (int i = 0, max = PlayerList.Length; i < max ;i++)
			{
				NetMiniPlayer miniPlayer = new NetMiniPlayer();
				if (i < serverPlayerCount)
				{
					miniPlayer.Serialize(ios);
				}
				PlayerList[i] = miniPlayer;
			}
        }

        public override void WriteTo(System.IO.BinaryWriter ios)
		{
			
        }
	}
	#endregion
 	#region C2S_EnterGame
	public sealed class C2S_EnterGame : Packet
	{
		public int RoleUid;	
		
		public override short NetCode
		{
			get{ return 11; }
		}

        public override void ReadFrom(System.IO.BinaryReader ios)
		{
			
        }

        public override void WriteTo(System.IO.BinaryWriter ios)
		{
			// RoleUid is the whole body: a single 4-byte Int32 written by BinaryWriter.Write(int).
			ios.Write(this.RoleUid);
        }
	}
	#endregion
 	#region S2C_EnterGame
	/// <summary>
	/// Has no fields, and both methods are empty, so the packet is fully described by its NetCode.
	/// </summary>
	public sealed class S2C_EnterGame : Packet
	{				
		
		public override short NetCode
		{
			get{ return 11; }
		}

        public override void ReadFrom(System.IO.BinaryReader ios)
		{
			
        }

        public override void WriteTo(System.IO.BinaryWriter ios)
		{
			
        }
	}
	#endregion
 	#region C2S_CreateRole
	public sealed class C2S_CreateRole : Packet
	{
		public string PlayerName;	
		
		public override short NetCode
		{
			get{ return 10; }
		}

        public override void ReadFrom(System.IO.BinaryReader ios)
		{
			
        }

        public override void WriteTo(System.IO.BinaryWriter ios)
		{
			// The body is just the name, written as one string through NetUtils.WriteUTF.
			NetUtils.WriteUTF(this.PlayerName,ref ios);
        }
	}
	#endregion
 	#region S2C_CreateRole
	public sealed class S2C_CreateRole : Packet
	{		
		public int PlayerIdx;		
		
		public override short NetCode
		{
			get{ return 10; }
		}

        public override void ReadFrom(System.IO.BinaryReader ios)
		{
			// The body is a single 4-byte Int32.
			this.PlayerIdx = ios.ReadInt32();
        }

        public override void WriteTo(System.IO.BinaryWriter ios)
		{
			
        }
	}
	#endregion
 	#region S2C_SnapshotReconnect
	public sealed class S2C_SnapshotReconnect : Packet
	{		
		public long Exp;				//经验
		public int Gold;				//铜币
		public int Potential;
		public int Level;
		
		public override short NetCode
		{
			get{ return 162; }
		}

        public override void ReadFrom(System.IO.BinaryReader ios)
		{
			// Read order is Level as an Int16 widened to int, then Gold and Potential as Int32,
			// then Exp as Int64. This differs from the declaration order above, and 14 bytes (2 +
			// 4 + 4 + 8) are consumed in all.
			this.Level = ios.ReadInt16();
			this.Gold = ios.ReadInt32();
			this.Potential = ios.ReadInt32();
			this.Exp = ios.ReadInt64();
        }

        public override void WriteTo(System.IO.BinaryWriter ios)
		{
			
        }
	}
	#endregion
 	#region C2S_AccountBind
	public sealed class C2S_AccountBind : Packet
	{
		public int Order;
		public string Account;
		/// <summary>
		/// These start as string.Empty, so a caller that sets only Order and Account still sends
		/// two empty strings in these positions.
		/// </summary>
		public string PhoneCode = string.Empty;
		public string PhoneNum = string.Empty;
		
		public override short NetCode
		{
			get{ return 7; }
		}

        public override void ReadFrom(System.IO.BinaryReader ios)
		{
			
        }

        public override void WriteTo(System.IO.BinaryWriter ios)
		{
			// Order is narrowed to one byte, so only 0 to 255 pass through intact; in the default
			// unchecked context 256 would be sent as 0. The three strings follow in the order
			// Account, PhoneCode, PhoneNum.
			ios.Write((byte)Order);
			NetUtils.WriteUTF(Account, ref ios);
			NetUtils.WriteUTF(PhoneCode, ref ios);
			NetUtils.WriteUTF(PhoneNum, ref ios);
        }
	}
	#endregion
 	#region S2C_AccountBind
	public sealed class S2C_AccountBind : Packet
	{		
		public int addDiamond;	
		
		public override short NetCode
		{
			get{ return 6; }
		}

        public override void ReadFrom(System.IO.BinaryReader ios)
		{
			// Read as a 2-byte Int16 and widened, so the received value lies between -32768 and
			// 32767.
			addDiamond = ios.ReadInt16();
        }

        public override void WriteTo(System.IO.BinaryWriter ios)
		{
			
        }
	}
	#endregion
 	#region C2S_PassportBind
	public sealed class C2S_PassportBind : Packet
	{		
		public string Token;
		public string Account;
		public string Password;		
		
		public override short NetCode
		{
			get{ return 114; }
		}

        public override void ReadFrom(System.IO.BinaryReader ios)
		{
			
        }

        public override void WriteTo(System.IO.BinaryWriter ios)
		{
			// Written in the order Token, Account, Password, each through NetUtils.WriteUTF with
			// nothing between them.
			NetUtils.WriteUTF(this.Token,ref ios);
			NetUtils.WriteUTF(this.Account,ref ios);
			NetUtils.WriteUTF(this.Password,ref ios);
        }
	}
	#endregion
 	#region S2C_PassportBind
	public sealed class S2C_PassportBind : Packet
	{				
		
		public override short NetCode
		{
			get{ return 175; }
		}

        public override void ReadFrom(System.IO.BinaryReader ios)
		{
			
        }

        public override void WriteTo(System.IO.BinaryWriter ios)
		{
			
        }
	}
	#endregion
 	#region C2S_SmsVerifyPassport
	public sealed class C2S_SmsVerifyPassport : Packet
	{		
        /// <summary>
        /// The SMS type enum from LoadDataFromHTTPS; WriteTo sends it as the leading byte.
        /// </summary>
        public LoadDataFromHTTPS.SmsType MySmsType;
		public string Account = string.Empty;
		public string MobilePhone = string.Empty;
		
		public override short NetCode
		{
			get{ return 112; }
		}

        public override void ReadFrom(System.IO.BinaryReader ios)
		{
			
        }

        public override void WriteTo(System.IO.BinaryWriter ios)
		{
			// The enum value is cast to byte, so only its low 8 bits reach the server. The account
			// and phone strings follow, both defaulting to string.Empty.
			ios.Write((byte)MySmsType);
			NetUtils.WriteUTF(this.Account,ref ios);
			NetUtils.WriteUTF(this.MobilePhone,ref ios);
        }
	}
	#endregion
 	#region S2C_SmsVerifyPassport
	public sealed class S2C_SmsVerifyPassport : Packet
	{		
		public int SmsOrder;		
		
		public override short NetCode
		{
			get{ return 171; }
		}

        public override void ReadFrom(System.IO.BinaryReader ios)
		{
			// One unsigned byte, so SmsOrder is always between 0 and 255 after a read.
			this.SmsOrder = ios.ReadByte();
        }

        public override void WriteTo(System.IO.BinaryWriter ios)
		{
        }
	}
	#endregion
 	#region C2S_ResetPassword
	public sealed class C2S_ResetPassword : Packet
	{
		public int Order;
		public string Account;
		public string PhoneCode = string.Empty;
		public string Password = string.Empty;		
		
		public override short NetCode
		{
			get{ return 8; }
		}

        public override void ReadFrom(System.IO.BinaryReader ios)
		{
			
        }

        public override void WriteTo(System.IO.BinaryWriter ios)
		{
			
			// The same shape as C2S_AccountBind: an order byte, then three strings. The last
			// string here is the new password rather than a phone number.
			ios.Write((byte)this.Order);
			NetUtils.WriteUTF(this.Account, ref ios);
			NetUtils.WriteUTF(this.PhoneCode, ref ios);
			NetUtils.WriteUTF(this.Password, ref ios);
        }
	}
	#endregion
 	#region S2C_ResetPassword
	public sealed class S2C_ResetPassword : Packet
	{				
		
		public override short NetCode
		{
			get{ return 7; }
		}

        public override void ReadFrom(System.IO.BinaryReader ios)
		{
			
        }

        public override void WriteTo(System.IO.BinaryWriter ios)
		{
        }
	}
	#endregion
 	#region C2S_AccountForget
	public sealed class C2S_AccountForget : Packet
	{		
		public int Order;
		public string PhoneNum;
		public string PhoneCode = string.Empty;
		
		public override short NetCode
		{
			get{ return 116; }
		}

        public override void ReadFrom(System.IO.BinaryReader ios)
		{
			
        }

        public override void WriteTo(System.IO.BinaryWriter ios)
		{
			// Order goes first as a single byte, followed by PhoneNum and then PhoneCode.
			ios.Write((byte)this.Order);
			NetUtils.WriteUTF(this.PhoneNum,ref ios);
			NetUtils.WriteUTF(this.PhoneCode,ref ios);
        }
	}
	#endregion
 	#region S2C_AccountForget
	public sealed class S2C_AccountForget : Packet
	{		
		public List<string> AccountList;		
		
		public override short NetCode
		{
			get{ return 170; }
		}

        public override void ReadFrom(System.IO.BinaryReader ios)
		{
			// A new list is created on every read, so entries from an earlier read never carry
			// over.
			this.AccountList = new List<string>();
			// The count is one unsigned byte, so at most 255 account strings follow. A count of 0
			// leaves an empty, non-null list.
			int len = ios.ReadByte();
			for (int i = 0; i < len; i++)
			{
				this.AccountList.Add(NetUtils.ReadUTF(ios));
			}
        }

        public override void WriteTo(System.IO.BinaryWriter ios)
		{
        }
	}
	#endregion
 	#region C2S_BindPassportMobile
	public sealed class C2S_BindPassportMobile : Packet
	{		
		public string Account;
		public string Token;
		public string Password = string.Empty;		
		
		public override short NetCode
		{
			get{ return 113; }
		}

        public override void ReadFrom(System.IO.BinaryReader ios)
		{
			
        }

        public override void WriteTo(System.IO.BinaryWriter ios)
		{
			
			// Token is written before Account, the reverse of the field declaration order; the
			// server sees only the write order.
			NetUtils.WriteUTF(this.Token,ref ios);
			NetUtils.WriteUTF(this.Account,ref ios);
			NetUtils.WriteUTF(this.Password,ref ios);
        }
	}
	#endregion
 	#region S2C_BindPassportMobile
	public sealed class S2C_BindPassportMobile : Packet
	{				
		
		public override short NetCode
		{
			get{ return 174; }
		}

        public override void ReadFrom(System.IO.BinaryReader ios)
		{
			
        }

        public override void WriteTo(System.IO.BinaryWriter ios)
		{
			
        }
	}
	#endregion
 	#region C2S_LoginFormPassport
	public sealed class C2S_LoginFormPassport : Packet
	{		
		public string Token;		
		
		public override short NetCode
		{
			get{ return 3; }
		}

        public override void ReadFrom(System.IO.BinaryReader ios)
		{
			
        }

        public override void WriteTo(System.IO.BinaryWriter ios)
		{
			// The body is the token string alone.
			NetUtils.WriteUTF(this.Token,ref ios);
        }
	}
	#endregion
 	#region S2C_LoginFormPassport
	public sealed class S2C_LoginFormPassport : Packet
	{				
		
		public override short NetCode
		{
			get{ return 169; }
		}

        public override void ReadFrom(System.IO.BinaryReader ios)
		{
			
        }

        public override void WriteTo(System.IO.BinaryWriter ios)
		{
			
        }
	}
	#endregion
 	#region C2S_PassportResetPasswd
	public sealed class C2S_PassportResetPasswd : Packet
	{		
		public int Order;
		public string Account;
		public string PhoneCode = string.Empty;
		public string Password = string.Empty;		
		
		public override short NetCode
		{
			get{ return 111; }
		}

        public override void ReadFrom(System.IO.BinaryReader ios)
		{
			
        }

        public override void WriteTo(System.IO.BinaryWriter ios)
		{
			// The same four-field layout as C2S_ResetPassword (order byte, account, phone code,
			// password) under a different NetCode.
			ios.Write((byte)this.Order);
			NetUtils.WriteUTF(this.Account,ref ios);
			NetUtils.WriteUTF(this.PhoneCode,ref ios);
			NetUtils.WriteUTF(this.Password,ref ios);
        }
	}
	#endregion
 	#region S2C_PassportResetPasswd
	public sealed class S2C_PassportResetPasswd : Packet
	{				
		
		public override short NetCode
		{
			get{ return 173; }
		}

        public override void ReadFrom(System.IO.BinaryReader ios)
		{
			
        }

        public override void WriteTo(System.IO.BinaryWriter ios)
		{
        }
	}
	#endregion
 	#region C2S_PassportLogin
	public sealed class C2S_PassportLogin : Packet
	{		
		/// <summary>
		/// Both default to string.Empty, so an unset login still writes two empty strings rather
		/// than leaving the fields unassigned.
		/// </summary>
		public string Username = string.Empty;
		public string Password = string.Empty;		
		
		public override short NetCode
		{
			get{ return 3; }
		}

        public override void ReadFrom(System.IO.BinaryReader ios)
		{
			
        }

        public override void WriteTo(System.IO.BinaryWriter ios)
		{
			NetUtils.WriteUTF(this.Username,ref ios);
			NetUtils.WriteUTF(this.Password,ref ios);
        }
	}
	#endregion
 	#region S2C_PassportLogin
	public sealed class S2C_PassportLogin : Packet
	{		
		public int UserId;		
		public string Token = string.Empty;
		
		
		public override short NetCode
		{
			get{ return 2; }
		}

        public override void ReadFrom(System.IO.BinaryReader ios)
		{
			// A 4-byte Int32 user id comes first, then the token string read through
			// NetUtils.ReadUTF.
			this.UserId = ios.ReadInt32();
			this.Token = NetUtils.ReadUTF(ios);
        }

        public override void WriteTo(System.IO.BinaryWriter ios)
		{
			
        }
	}
	#endregion
 	#region C2S_RegisterPassport
	public sealed class C2S_RegisterPassport : Packet
	{		
		public string UserName;
		public string Password;
		public PlatformType Platform;		
		public string Channel;	
		
		public override short NetCode
		{
			get{ return 110; }
		}

        public override void ReadFrom(System.IO.BinaryReader ios)
		{
			
        }

        public override void WriteTo(System.IO.BinaryWriter ios)
		{
			// Platform is narrowed to one leading byte; UserName, Password and Channel follow as
			// strings in that order.
			ios.Write((byte)this.Platform);
			NetUtils.WriteUTF(this.UserName,ref ios);
			NetUtils.WriteUTF(this.Password,ref ios);
			NetUtils.WriteUTF(this.Channel,ref ios); 
        }
	}
	#endregion
 	#region S2C_PassportRegister
	public sealed class S2C_PassportRegister : Packet
	{				
		
		public override short NetCode
		{
			get{ return 161; }
		}

        public override void ReadFrom(System.IO.BinaryReader ios)
		{
			
        }

        public override void WriteTo(System.IO.BinaryWriter ios)
		{
			
        }
	}
	#endregion
 	#region C2S_VerifyToken
	public sealed class C2S_VerifyToken : Packet
	{		
		public int UserId;
		public string Token;		
		
		public override short NetCode
		{
			get{ return 1; }
		}

        public override void ReadFrom(System.IO.BinaryReader ios)
		{
			
        }

        public override void WriteTo(System.IO.BinaryWriter ios)
		{
			// UserId is written as a 4-byte Int32 before the token string.
			ios.Write(this.UserId);
			NetUtils.WriteUTF(this.Token,ref ios);
        }
	}
	#endregion
 	#region S2C_PassportVerity
	public sealed class S2C_PassportVerity : Packet
	{		
		public bool IsSuccess;		
		public string Token = string.Empty;
		
		
		public override short NetCode
		{
			get{ return 1; }
		}

        public override void ReadFrom(System.IO.BinaryReader ios)
		{
			// IsSuccess is one boolean byte. The token string is read after it whatever that flag
			// holds.
			this.IsSuccess = ios.ReadBoolean();
			this.Token = NetUtils.ReadUTF(ios);
        }

        public override void WriteTo(System.IO.BinaryWriter ios)
		{
			
        }
	}
	#endregion
 	#region S2C_SnapshotLoginWait
	public sealed class S2C_SnapshotLoginWait : Packet
	{		
		public int WaitNum;		
		
		public override short NetCode
		{
			get{ return 235; }
		}

        public override void ReadFrom(System.IO.BinaryReader ios)
		{
			// Read as a 2-byte Int16 and widened to int.
			this.WaitNum = ios.ReadInt16();
        }

        public override void WriteTo(System.IO.BinaryWriter ios)
		{
        }
	}
	#endregion
 	#region C2S_PassportCombine
	public sealed class C2S_PassportCombine : Packet
	{		
		public string Account;
		public int Order;
		public string PhoneCode = string.Empty;
		
		
		public override short NetCode
		{
			get{ return 156; }
		}

        public override void ReadFrom(System.IO.BinaryReader ios)
		{
			
        }

        public override void WriteTo(System.IO.BinaryWriter ios)
		{
			// Order is written first as one byte even though Account is declared before it.
			// Account and PhoneCode follow as strings.
			ios.Write((byte)this.Order);
			NetUtils.WriteUTF(Account, ref ios);
			NetUtils.WriteUTF(PhoneCode, ref ios);
        }
	}
	#endregion
 	#region S2C_PassportCombine
	public sealed class S2C_PassportCombine : Packet
	{		
		public int addDiamond;
		
		
		public override short NetCode
		{
			get{ return 237; }
		}

        public override void ReadFrom(System.IO.BinaryReader ios)
		{
			
        }

        public override void WriteTo(System.IO.BinaryWriter ios)
		{
			
        }
	}
	#endregion
 	#region C2S_AdsPlaySuccess
	public sealed class C2S_AdsPlaySuccess : Packet
	{		
		public int Seq;
		
		public override short NetCode
		{
			get{ return 81; }
		}

        public override void ReadFrom(System.IO.BinaryReader ios)
		{
			
        }

        public override void WriteTo(System.IO.BinaryWriter ios)
		{
			// Seq is narrowed to a signed byte, so only -128 to 127 pass through intact; in the
			// default unchecked context 200 would be sent as -56. S2C_AdsPlayVetify reads the
			// value back with the same signed width.
			ios.Write((sbyte)Seq);
        }
	}
	#endregion
 	#region S2C_AdsPlaySuccess
	public sealed class S2C_AdsPlaySuccess : Packet
	{		
		public int AddDiamond;
		
		public override short NetCode
		{
			get{ return 113; }
		}

        public override void ReadFrom(System.IO.BinaryReader ios)
		{
			// Read as a 2-byte Int16 and widened to int.
			this.AddDiamond = ios.ReadInt16();
        }

        public override void WriteTo(System.IO.BinaryWriter ios)
		{
        }
	}
	#endregion
 	#region C2S_AdsPlayVetify
	public sealed class C2S_AdsPlayVetify : Packet
	{		
		
		public override short NetCode
		{
			// Sends no body; the request is carried entirely by this code.
			get{ return 80; }
		}

        public override void ReadFrom(System.IO.BinaryReader ios)
		{
			
        }

        public override void WriteTo(System.IO.BinaryWriter ios)
		{
        }
	}
	#endregion
 	#region S2C_AdsPlayVetify
	public sealed class S2C_AdsPlayVetify : Packet
	{		
		public int Seq;
		
		public override short NetCode
		{
			get{ return 112; }
		}

        public override void ReadFrom(System.IO.BinaryReader ios)
		{
			// ReadSByte sign-extends, so a received byte of 0xFF becomes -1 in Seq.
			this.Seq = ios.ReadSByte();
        }

        public override void WriteTo(System.IO.BinaryWriter ios)
		{
        }
	}
	#endregion
 	#region S2C_SnapshotBanner
	public sealed class S2C_SnapshotBanner : Packet
	{
		public int RepeatNum;
		public string Context;
        public int MinOffsetTime;

        public override short NetCode
		{
			get{ return 110; }
		}

        public override void ReadFrom(System.IO.BinaryReader ios)
		{
			// RepeatNum is one unsigned byte, and the Context string follows it.
			this.RepeatNum = ios.ReadByte();
			this.Context = NetUtils.ReadUTF(ios);
            // MinOffsetTime is optional. It is read only if bytes remain after Context, which
            // needs a stream that reports Length and Position. When nothing remains, it keeps its
            // default of 0 on a new instance.
            if (ios.BaseStream.Length > ios.BaseStream.Position)
            {
                this.MinOffsetTime = ios.ReadInt16();
            }
        }

        public override void WriteTo(System.IO.BinaryWriter ios)
		{
        }
	}
	#endregion
 	#region C2S_ReplayBattle
	public sealed class C2S_ReplayBattle : Packet
	{		
		public bool needEnter;		
		public int battleIdx;		
		
		public override short NetCode
		{
			get{ return 82; }
		}

        public override void ReadFrom(System.IO.BinaryReader ios)
		{
			
        }

        public override void WriteTo(System.IO.BinaryWriter ios)
		{
			// One boolean byte followed by a 4-byte Int32, 5 bytes in all.
			ios.Write(this.needEnter);
			ios.Write(this.battleIdx);
        }
	}
	#endregion
 	#region S2C_ReplayBattle
	public sealed class S2C_ReplayBattle : Packet
	{		
		public bool NeedEnter;
		public int BattleIdx;		
		public byte[] BattleReportBytes;	//战斗
		
		public override short NetCode
		{
			get{ return 114; }
		}

        public override void ReadFrom(System.IO.BinaryReader ios)
		{
			this.NeedEnter = ios.ReadBoolean();
			this.BattleIdx = ios.ReadInt32();
			// The report takes every byte left in the underlying stream, so this relies on the
			// stream holding this packet's body and nothing after it. For example, a 105-byte
			// stream read from the start leaves 100 report bytes after the 1-byte bool and 4-byte
			// int.
			this.BattleReportBytes = ios.ReadBytes((int)(ios.BaseStream.Length - ios.BaseStream.Position));
        }

        public override void WriteTo(System.IO.BinaryWriter ios)
		{
        }
	}
	#endregion
 	#region C2S_RecruitHero
	public sealed class C2S_RecruitHero : Packet
	{		
		
		public override short NetCode
		{
			get{ return 13; }
		}

        public override void ReadFrom(System.IO.BinaryReader ios)
		{
			
        }

        public override void WriteTo(System.IO.BinaryWriter ios)
		{
        }
	}
	#endregion
 	#region S2C_RecruitHero
	public sealed class S2C_RecruitHero : Packet
	{		
		
		public override short NetCode
		{
			get{ return 17; }
		}

        public override void ReadFrom(System.IO.BinaryReader ios)
		{
			
        }

        public override void WriteTo(System.IO.BinaryWriter ios)
		{
        }
	}
	#endregion
 	#region C2S_DiscardHero
	public sealed class C2S_DiscardHero : Packet
	{		
		public bool IsDevelopHero;
		public bool IsDiscardAll;
		public int HeroPos;
		
		public override short NetCode
		{
			get{ return 14; }
		}

        public override void ReadFrom(System.IO.BinaryReader ios)
		{
			
        }

        public override void WriteTo(System.IO.BinaryWriter ios)
		{
			// Two boolean bytes, then HeroPos narrowed to an Int16, 4 bytes in all; hero positions
			// above 32767 do not survive the cast.
			ios.Write(IsDevelopHero);
			ios.Write(IsDiscardAll);
			ios.Write((short)HeroPos);
        }
	}
	#endregion
 	#region S2C_DiscardHero
	public sealed class S2C_DiscardHero : Packet
	{		
		
		public override short NetCode
		{
			get{ return 20; }
		}

        public override void ReadFrom(System.IO.BinaryReader ios)
		{
			
        }

        public override void WriteTo(System.IO.BinaryWriter ios)
		{
        }
	}
	#endregion
 	#region C2S_FeedHero
	public sealed class C2S_FeedHero : Packet
	{		
		public int HeroPos;		
		public int FoodIdx;
		
		public override short NetCode
		{
			get{ return 15; }
		}

        public override void ReadFrom(System.IO.BinaryReader ios)
		{
			
        }

        public override void WriteTo(System.IO.BinaryWriter ios)
		{
			// HeroPos as an Int16 followed by FoodIdx as an Int32, 6 bytes in all.
			ios.Write((short)HeroPos);
			ios.Write(FoodIdx);
        }
	}
	#endregion
 	#region S2C_FeedHero
	public sealed class S2C_FeedHero : Packet
	{		
		public bool IsLevelUp;
		public Dictionary<PromType, int> ChangePromDic;
		
		public override short NetCode
		{
			get{ return 23; }
		}

        public override void ReadFrom(System.IO.BinaryReader ios)
		{
			this.IsLevelUp = ios.ReadBoolean();
			// The changed-attribute map follows the boolean, and its layout is defined by
			// NetUtilsLogic.ReadPromDic.
			this.ChangePromDic = NetUtilsLogic.ReadPromDic(ios);
        }

        public override void WriteTo(System.IO.BinaryWriter ios)
		{
        }
	}
	#endregion
 	#region C2S_CareerTransferStart
	public sealed class C2S_CareerTransferStart : Packet
	{		
		
		public int HeroPos;
		
		public override short NetCode
		{
			get{ return 16; }
		}

        public override void ReadFrom(System.IO.BinaryReader ios)
		{
			
        }

        public override void WriteTo(System.IO.BinaryWriter ios)
		{
			// The body is the hero position narrowed to a 2-byte Int16.
			ios.Write((short)HeroPos);
        }
	}
	#endregion
 	#region S2C_CareerTransferStart
	public sealed class S2C_CareerTransferStart : Packet
	{		
		
		
		public override short NetCode
		{
			get{ return 24; }
		}

        public override void ReadFrom(System.IO.BinaryReader ios)
		{
			
        }

        public override void WriteTo(System.IO.BinaryWriter ios)
		{
        }
	}
	#endregion
 	#region C2S_CareerTransferSelect
	public sealed class C2S_CareerTransferSelect : Packet
	{		
		public int SelectIndex;
		
		public override short NetCode
		{
			get{ return 17; }
		}

        public override void ReadFrom(System.IO.BinaryReader ios)
		{
			
        }

        public override void WriteTo(System.IO.BinaryWriter ios)
		{
			// The chosen index is sent as one unsigned byte, so only 0 to 255 arrive intact.
			ios.Write((byte)SelectIndex);
        }
	}
	#endregion
 	#region S2C_CareerTransferSelect
	public sealed class S2C_CareerTransferSelect : Packet
	{		
		public int LastResult;
		public bool IsFinish;
		public bool IsSuccess;
		public Dictionary<PromType, int> ChangePromType;
		
		public override short NetCode
		{
			get{ return 25; }
		}

        public override void ReadFrom(System.IO.BinaryReader ios)
		{
			// Read order is IsSuccess, IsFinish, LastResult as an Int32, then the attribute map.
			// This does not follow the declaration order above.
			this.IsSuccess = ios.ReadBoolean();
			this.IsFinish = ios.ReadBoolean();
			this.LastResult = ios.ReadInt32();
			this.ChangePromType = NetUtilsLogic.ReadPromDic(ios);
        }

        public override void WriteTo(System.IO.BinaryWriter ios)
		{
        }
	}
	#endregion
 	#region C2S_StudySpell
	public sealed class C2S_StudySpell : Packet
	{		
		public int HeroPos;
		public bool UseDiamond;
		
		public override short NetCode
		{
			get{ return 19; }
		}

        public override void ReadFrom(System.IO.BinaryReader ios)
		{
			
        }

        public override void WriteTo(System.IO.BinaryWriter ios)
		{
			// HeroPos as an Int16, then UseDiamond as one boolean byte.
			ios.Write((short)HeroPos);
			ios.Write(UseDiamond);
        }
	}
	#endregion
 	#region S2C_StudySpell
	public sealed class S2C_StudySpell : Packet
	{		
		public int SpellIdx;
		public bool IsSuccess;
		
		public override short NetCode
		{
			get{ return 28; }
		}

        public override void ReadFrom(System.IO.BinaryReader ios)
		{
			// The success flag comes before the spell index, the reverse of the field order.
			this.IsSuccess = ios.ReadBoolean();
			this.SpellIdx = ios.ReadInt32();
        }

        public override void WriteTo(System.IO.BinaryWriter ios)
		{
        }
	}
	#endregion
 	#region C2S_LearnSpell
	public sealed class C2S_LearnSpell : Packet
	{		
		
		public override short NetCode
		{
			get{ return 21; }
		}

        public override void ReadFrom(System.IO.BinaryReader ios)
		{
			
        }

        public override void WriteTo(System.IO.BinaryWriter ios)
		{
        }
	}
	#endregion
 	#region S2C_LearnSpell
	public sealed class S2C_LearnSpell : Packet
	{		
		
		public override short NetCode
		{
			get{ return 30; }
		}

        public override void ReadFrom(System.IO.BinaryReader ios)
		{
			
        }

        public override void WriteTo(System.IO.BinaryWriter ios)
		{
        }
	}
	#endregion
 	#region C2S_DiscardSpell
	public sealed class C2S_DiscardSpell : Packet
	{		
		public int HeroPos;
		public int SpellIdx;
		public bool DiscardAll;
		public bool IsAtkSpell;
		
		public override short NetCode
		{
			get{ return 20; }
		}

        public override void ReadFrom(System.IO.BinaryReader ios)
		{
			
        }

        public override void WriteTo(System.IO.BinaryWriter ios)
		{
			// Both flags are written first, then HeroPos as an Int16 and SpellIdx as an Int32: 1 +
			// 1 + 2 + 4 = 8 bytes.
			ios.Write(DiscardAll);
			ios.Write(IsAtkSpell);
			ios.Write((short)HeroPos);
			ios.Write(SpellIdx);
        }
	}
	#endregion
 	#region S2C_DiscardSpell
	public sealed class S2C_DiscardSpell : Packet
	{		
		
		public override short NetCode
		{
			get{ return 29; }
		}

        public override void ReadFrom(System.IO.BinaryReader ios)
		{
			
        }

        public override void WriteTo(System.IO.BinaryWriter ios)
		{
        }
	}
	#endregion
 	#region C2S_FinishDevelop
	public sealed class C2S_FinishDevelop : Packet
	{		
		
		public override short NetCode
		{
			get{ return 18; }
		}

        public override void ReadFrom(System.IO.BinaryReader ios)
		{
			
        }

        public override void WriteTo(System.IO.BinaryWriter ios)
		{
        }
	}
	#endregion
 	#region S2C_FinishDevelop
	public sealed class S2C_FinishDevelop : Packet
	{		
		
		public override short NetCode
		{
			get{ return 27; }
		}

        public override void ReadFrom(System.IO.BinaryReader ios)
		{
			
        }

        public override void WriteTo(System.IO.BinaryWriter ios)
		{
        }
	}
	#endregion
 	#region C2S_SellItem
	public sealed class C2S_SellItem : Packet
	{		
		public int Idx;
		public int Num;		
		
		public override short NetCode
		{
			get{ return 23; }
		}

        public override void ReadFrom(System.IO.BinaryReader ios)
		{
			
        }

        public override void WriteTo(System.IO.BinaryWriter ios)
		{
			// Idx comes first as an Int32, then Num as an Int16. C2S_UseItem sends the same two
			// values in the opposite order.
			ios.Write(Idx);
			ios.Write((short)Num);
        }
	}
	#endregion
 	#region S2C_SellItem
	public sealed class S2C_SellItem : Packet
	{		
		public int ItemID;
		public int Num;
		public int Gold;		
		
		public override short NetCode
		{
			get{ return 32; }
		}

        public override void ReadFrom(System.IO.BinaryReader ios)
		{
			// ItemID as an Int32, Num as an Int16 widened to int, then Gold as an Int32, 10 bytes
			// in all.
			this.ItemID = ios.ReadInt32();
			this.Num = ios.ReadInt16();
			this.Gold = ios.ReadInt32();
        }

        public override void WriteTo(System.IO.BinaryWriter ios)
		{
        }
	}
	#endregion
 	#region C2S_UseItem
	public sealed class C2S_UseItem : Packet
	{		
		public int Idx;
		public int Num;		
		
		public override short NetCode
		{
			get{ return 24; }
		}

        public override void ReadFrom(System.IO.BinaryReader ios)
		{
			
        }

        public override void WriteTo(System.IO.BinaryWriter ios)
		{
			// Num goes first as an Int16 and Idx second as an Int32, the order S2C_UseItem reads
			// back.
			ios.Write((short)Num);
			ios.Write(Idx);
        }
	}
	#endregion
 	#region S2C_UseItem
	public sealed class S2C_UseItem : Packet
	{		
		public int ItemIdx;
		public int Num;
		/// <summary>
		/// Starts as an empty array, so the field is non-null before any read; ReadFrom replaces it
		/// with whatever GoodsDrop.SerializeArray returns.
		/// </summary>
		public GoodsDrop[] GoodsList = new GoodsDrop[0];		
		
		public override short NetCode
		{
			get{ return 33; }
		}

        public override void ReadFrom(System.IO.BinaryReader ios)
		{
			this.Num = ios.ReadInt16();
			this.ItemIdx = ios.ReadInt32();
			// The count and item fields come first; the remaining drop list is parsed entirely by
			// GoodsDrop.SerializeArray.
			this.GoodsList = GoodsDrop.SerializeArray(ios);
        }

        public override void WriteTo(System.IO.BinaryWriter ios)
		{
        }
	}
	#endregion
 	#region C2S_ReceiveMail
	public sealed class C2S_ReceiveMail : Packet
	{		
		public int MailIdx;
		
		public override short NetCode
		{
			get{ return 52; }
		}

        public override void ReadFrom(System.IO.BinaryReader ios)
		{
			
        }

        public override void WriteTo(System.IO.BinaryWriter ios)
		{
			// The mail index is sent as a 4-byte Int32.
			ios.Write(MailIdx);
        }
	}
	#endregion
 	#region S2C_ReceiveMail
	public sealed class S2C_ReceiveMail : Packet
	{		
		/// <summary>
		/// Has no initializer, so it stays null until ReadFrom assigns the array parsed by
		/// GoodsDrop.SerializeArray.
		/// </summary>
		public GoodsDrop[] GoodsList;		
		
		public override short NetCode
		{
			get{ return 69; }
		}

        public override void ReadFrom(System.IO.BinaryReader ios)
		{
			this.GoodsList = GoodsDrop.SerializeArray(ios);
        }

        public override void WriteTo(System.IO.BinaryWriter ios)
		{
        }
	}
	#endregion
 	#region C2S_MailDetail
	public sealed class C2S_MailDetail : Packet
	{		
		public int MailIdx;
		
		public override short NetCode
		{
			get{ return 53; }
		}

        public override void ReadFrom(System.IO.BinaryReader ios)
		{
			
        }

        public override void WriteTo(System.IO.BinaryWriter ios)
		{
			// The body is the mail index as a 4-byte Int32.
			ios.Write(MailIdx);
        }
	}
	#endregion
 	#region S2C_MailDetail
	public sealed class S2C_MailDetail : Packet
	{		
		public MailItem DetailMail;
		
		public override short NetCode
		{
			get{ return 71; }
		}

        public override void ReadFrom(System.IO.BinaryReader ios)
		{
			this.DetailMail = new MailItem();
			// Uses SerializeDetail, the detailed form, whereas the mail lists below parse entries
			// with MailItem.Serialize.
			DetailMail.SerializeDetail(ios);
        }

        public override void WriteTo(System.IO.BinaryWriter ios)
		{
        }
	}
	#endregion
 	#region S2C_SnapshotMail
	public sealed class S2C_SnapshotMail : Packet
	{		
		public bool IsInit ;
		public int MailAmount;
		public int RemoveMail ;
		public List<MailItem> MailList = new List<MailItem>();

		public override short NetCode
		{
			get{ return 70; }
		}

        public override void ReadFrom(System.IO.BinaryReader ios)
		{
			// Header order is IsInit as a bool, MailAmount as one byte, RemoveMail as an Int32,
			// then a separate byte count for the entries that follow. MailAmount and that entry
			// count are read independently.
			this.IsInit = ios.ReadBoolean();
			this.MailAmount = ios.ReadByte();
			this.RemoveMail = ios.ReadInt32();
			// The list is replaced before filling, so each snapshot discards the entries from the
			// previous one.
			this.MailList = new List<MailItem>();
			int len = ios.ReadByte() ;
			for (int i = 0; i < len; i++)
			{
				MailItem mail = new MailItem();
				// Each entry gets its own MailItem and is parsed with Serialize, the same form
				// used by S2C_FreshNewMail.
				mail.Serialize(ios);
				MailList.Add(mail);
			}
        }

        public override void WriteTo(System.IO.BinaryWriter ios)
		{
        }
	}
	#endregion
 	#region S2C_FreshNewMail
	public sealed class S2C_FreshNewMail : Packet
	{		
		public MailItem MyMail;
		
		public override short NetCode
		{
			get{ return 109; }
		}

        public override void ReadFrom(System.IO.BinaryReader ios)
		{
			this.MyMail = new MailItem();
			// One mail entry in the same form as the entries of S2C_SnapshotMail.
			MyMail.Serialize(ios);
        }

        public override void WriteTo(System.IO.BinaryWriter ios)
		{
        }
	}
	#endregion
 	#region C2S_FreshNewMail
	public sealed class C2S_FreshNewMail : Packet
	{		
		/// <summary>
		/// Must be assigned before WriteTo runs, because its Count is read there.
		/// </summary>
		public List<int> NewMailList;
		
		public override short NetCode
		{
			get{ return 78; }
		}

        public override void ReadFrom(System.IO.BinaryReader ios)
		{
			
        }

        public override void WriteTo(System.IO.BinaryWriter ios)
		{
			// The count goes out as one byte, then each mail id as a 4-byte Int32. For three ids
			// the body is 1 + 3 * 4 = 13 bytes.
			ios.Write((byte)NewMailList.Count);
			for (int i = 0; i < NewMailList.Count; i++)
			{
				ios.Write(NewMailList[i]);
			}
        }
	}
	#endregion
 	#region C2S_SaveGuideStep
	public sealed class C2S_SaveGuideStep : Packet
	{
		public int GuideStep;
		
		public override short NetCode
		{
			get{ return 64; }
		}

        public override void ReadFrom(System.IO.BinaryReader ios)
		{
        }

        public override void WriteTo(System.IO.BinaryWriter ios)
		{
			// GuideStep is narrowed to a 2-byte Int16.
			ios.Write((short)GuideStep);
        }
	}
	#endregion
 	#region S2C_SaveGuideStep
	public sealed class S2C_SaveGuideStep : Packet
	{				
		
		public override short NetCode
		{
			// Has no body; both methods are empty, so only the code is received.
			get{ return 89; }
		}

        public override void ReadFrom(System.IO.BinaryReader ios)
		{
			
        }

        public override void WriteTo(System.IO.BinaryWriter ios)
		{
			
        }
	}
	#endregion
																


}

/// <summary>
/// Groups the server-pushed notices. Their NetCode values come from BroadcastEnum members rather
/// than numeric literals.
/// </summary>
public class BroadcastPacket
{
	//警告:状态码(CErrorStatus)
	public sealed class BroadcastWarn : Packet
	{
		public int StatusCode;

		public override short NetCode
		{
			// The enum member is cast to short, so its value must fit in 16 bits to keep its
			// meaning on the wire.
			get{ return (short)BroadcastEnum.Warn; }
		}

		public override void ReadFrom(System.IO.BinaryReader ios)
		{
			// The body is a single 4-byte Int32 status code.
			StatusCode = ios.ReadInt32();
		}

		public override void WriteTo(System.IO.BinaryWriter ios)
		{
		}
	}

	//错误:状态码,确认后退出登录
	public sealed class BroadcastError : Packet
	{
		public int StatusCode;

		public override short NetCode
		{
			get{ return (short)BroadcastEnum.Error; }
		}

		public override void ReadFrom(System.IO.BinaryReader ios)
		{
			// The same 4-byte layout as BroadcastWarn; only the NetCode distinguishes the two.
			StatusCode = ios.ReadInt32();
		}

		public override void WriteTo(System.IO.BinaryWriter ios)
		{
		}
	}

	//公告:文字
	public sealed class BroadcastNotices : Packet
	{
		public string Context;

		public override short NetCode
		{
			get{ return (short)BroadcastEnum.Notices; }
		}

		public override void ReadFrom(System.IO.BinaryReader ios)
		{
			// The body is one string read through NetUtils.ReadUTF, with nothing after it.
			Context = NetUtils.ReadUTF(ios);
		}

		public override void WriteTo(System.IO.BinaryWriter ios)
		{
		}
	}
}
