/*
 * Answers the login challenge for this SDK channel. The session token is MD5-hashed, the digest
 * keys an HMAC-MD5 over the challenge nonce, and the result is sent in a WebResponse. The
 * account's numeric Game string is split across the timestamp and melvotix_userid fields. The
 * token digest is returned.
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
	public class YyPlatform : PlatformObject
	{
		private Octets identity;

		private Octets passwordHash;

		public override ChannelType GetChannelType()
		{
			return ChannelType.Sdk;
		}

		public new static OsType IsLoggedIn()
		{
			return OsType.Mobile;
		}

		public override Octets BuildChallengeResponse(Challenge challenge, GLinkClient client)
		{
			MD5Hash md5 = new MD5Hash();
			// A null account or token becomes an empty string in the session before encoding.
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
			DebugLog.Log("_OnProtocol_Challenge: name={0}, name.Length={1}", account, account.Length);
			HMAC_MD5Hash hmac = new HMAC_MD5Hash();
			// hash is reused: token bytes, then their MD5 digest (copied into passwordHash and
			// used as HMAC key), then the HMAC of the nonce.
			md5.Update(hash);
			md5.Final(hash);
			passwordHash = new Octets(hash);
			hmac.SetParameter(hash);
			hmac.Update(challenge.nonce);
			hmac.Final(hash);
			WebResponse response = Protocol.Create(1000) as WebResponse;
			response.server_id = NetworkSession.Instance().ProfileIndex();
			response.userid = new Octets(Encoding.UTF8.GetBytes(GetInstance().GetUserAccount().UserId));
			response.response = hash;
			// Game must be a decimal integer string; long.Parse throws on null or non-numeric
			// text, which stops the method before anything is sent.
			long gameValue = long.Parse(GetInstance().GetUserAccount().Game);
			// The high 32 bits go to timestamp and the low 32 bits to melvotix_userid.
			// "4294967301" is 0x100000005, which gives 1 and 5; in an unchecked context, a low
			// half above int.MaxValue wraps to a negative value.
			response.timestamp = (int)(gameValue >> 32);
			response.melvotix_userid = (int)(gameValue & 0xFFFFFFFFu);
			response.from_zone = 0;
			response.from_aid = 0;
			response.fatigue = 0;
			response.token = new Octets(Encoding.UTF8.GetBytes(GetInstance().GetUserAccount().Token));
			response.agent = new Octets(Encoding.UTF8.GetBytes("linetl"));
			response.appid = 2004;
			response.os_type = (int)IsLoggedIn();
			Debug.Log("Got Here!");
			response.unique_device_identity = new Octets(Encoding.UTF8.GetBytes(PatchConfig.DeviceId));
			client.SendProtocol(response);
			return passwordHash;
		}
	}
}
