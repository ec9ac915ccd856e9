/*
 * Answers the login server's challenge for several SDK platforms that share this class. The
 * session token is MD5-hashed, and that digest keys an HMAC-MD5 over the challenge nonce. The HMAC
 * goes out in a WebResponse together with a user name, the account token and the device id. The
 * MD5 digest of the token is returned to the caller. The account and token come from the
 * NetworkSession singleton, and the user name and token come from the shared PlatformObject user
 * account.
 */
using System.Text;
using App.Layout;
using LANRAREL;
using LANRAREL.Common;
using LANRAREL.Common.Security;
using LANRAREL.IO;
using UnityEngine;

namespace Gameplay
{
	public class CommonPlatform : PlatformObject
	{
		private Octets identity;

		private Octets passwordHash;

		public override ChannelType GetChannelType()
		{
			return ChannelType.Common;
		}

		public new static OsType IsLoggedIn()
		{
			return OsType.Mobile;
		}

		public override Octets BuildChallengeResponse(Challenge challenge, GLinkClient client)
		{
			MD5Hash md5 = new MD5Hash();
			// A null account or token is written back to the session as an empty string, because
			// Encoding.UTF8.GetBytes throws on a null string.
			if (NetworkSession.Instance().Account() == null)
			{
				NetworkSession.Instance().Account(string.Empty);
			}
			if (NetworkSession.Instance().Token() == null)
			{
				NetworkSession.Instance().Token(string.Empty);
			}
			string account = NetworkSession.Instance().Account();
			string token = NetworkSession.Instance().Token();
			byte[] accountBytes = Encoding.UTF8.GetBytes(account);
			byte[] tokenBytes = Encoding.UTF8.GetBytes(token);
			identity = new Octets();
			identity.replace(accountBytes);
			Octets hash = new Octets();
			hash.replace(tokenBytes);
			HMAC_MD5Hash hmac = new HMAC_MD5Hash();
			// hash is both input and output: it starts as the token bytes, Final replaces it with
			// the MD5 digest, passwordHash and the HMAC key are built from that digest, then the
			// second Final replaces it with the HMAC of the nonce.
			md5.Update(hash);
			md5.Final(hash);
			passwordHash = new Octets(hash);
			hmac.SetParameter(hash);
			hmac.Update(challenge.nonce);
			hmac.Final(hash);
			string userName = GetInstance().GetUserAccount().UserName;
			// Keeps the part after the first underscore, so "ab_cd_e" gives "cd_e"; with no
			// underscore IndexOf returns -1, the start becomes 0, and the whole name is kept.
			userName = userName.Substring(userName.IndexOf('_') + 1);
			WebResponse response = Protocol.Create(1000) as WebResponse;
			response.server_id = NetworkSession.Instance().ProfileIndex();
			response.userid = new Octets(Encoding.UTF8.GetBytes(userName));
			response.response = hash;
			response.timestamp = (int)WatchDog.GetTime();
			response.melvotix_userid = 0;
			response.from_zone = 0;
			response.from_aid = 0;
			response.fatigue = 0;
			response.token = new Octets(Encoding.UTF8.GetBytes(GetInstance().GetUserAccount().Token));
			response.agent = new Octets(Encoding.UTF8.GetBytes("linetl"));
			response.appid = 2004;
			// IsLoggedIn here resolves to the static method declared in this class, which hides
			// the base login flag and yields the OsType sent as os_type.
			response.os_type = (int)IsLoggedIn();
			Debug.Log("Got Here!");
			response.unique_device_identity = new Octets(Encoding.UTF8.GetBytes(PatchConfig.DeviceId));
			client.SendProtocol(response);
			return passwordHash;
		}
	}
}
