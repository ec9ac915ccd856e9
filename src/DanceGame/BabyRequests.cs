using Gameplay;
using LANRAREL;
using LANRAREL.Common;

namespace DanceGame
{
	/// <summary>
	/// The requests of the baby screens and of the topic lottery, one command or protocol each.
	/// </summary>
	public static class BabyRequests
	{
		public static void StartBreed()
		{
			ProtocolSender.SendCommand(new BabyCreate());
		}

		public static void RequestTryBreed()
		{
			StartBreed();
		}

		public static void TakeoutBaby(long babyId)
		{
			ProtocolSender.SendCommand(new BabyActivate() { babyid = babyId });
		}

		public static void BabyForceBorn(long babyId)
		{
			ProtocolSender.SendCommand(new BabyBornNow() { babyid = babyId });
		}

		public static void BabyGenderChange(long babyId, int gender)
		{
			ProtocolSender.SendCommand(new BabyChooseGender() { babyid = babyId, gender = gender });
		}

		public static void BabyHoroscopeChange(long babyId, int astrology)
		{
			ProtocolSender.SendCommand(new BabyChooseAstrology() { babyid = babyId, astrology = astrology });
		}

		public static void SendRenameBaby(long babyId, string name)
		{
			ProtocolSender.SendCommand(new BabyChangeName() { babyid = babyId, babyname = new Octets(name) });
		}

		public static void reqModifyBabyName(long babyId, string name)
		{
			SendRenameBaby(babyId, name);
		}

		/// <summary>
		/// From the cradle to the infant stage.
		/// </summary>
		public static void SendEnterInfantStage(long babyId)
		{
			ProtocolSender.SendCommand(new BabyStage2Upgrade() { babyid = babyId });
		}

		/// <summary>
		/// From the infant to the child stage.
		/// </summary>
		public static void SendEnterChildStage(long babyId)
		{
			ProtocolSender.SendCommand(new BabyStage3Upgrade() { babyid = babyId });
		}

		/// <summary>
		/// Feeds a cradle baby the food at that index of the stage's feed items.
		/// </summary>
		public static void FeedCradle(long babyId, int food)
		{
			ProtocolSender.SendCommand(new BabyStage2Feed() { babyid = babyId, foodid = (byte)food });
		}

		public static void FeedInfant(long babyId, int food)
		{
			ProtocolSender.SendCommand(new BabyStage3Feed() { babyid = babyId, foodid = (byte)food });
		}

		public static void FeedAdult(long babyId, int food)
		{
			ProtocolSender.SendCommand(new BabyStage4Feed() { babyid = babyId, foodid = (byte)food });
		}

		public static void ClearCradleFeedCooldown(long babyId)
		{
			ProtocolSender.SendCommand(new BabyStage2ClearFeedColddown() { babyid = babyId });
		}

		public static void ClearInfantFeedCooldown(long babyId)
		{
			ProtocolSender.SendCommand(new BabyStage3ClearFeedColddown() { babyid = babyId });
		}

		/// <summary>
		/// Trains the talent that the foster item at that index raises.
		/// </summary>
		public static void RiseAptitude(long babyId, int talent)
		{
			ProtocolSender.SendCommand(new BabyTalentTrain() { babyid = babyId, talentid = (byte)talent });
		}

		public static void ActivateTalentWing(long babyId, int wingId)
		{
			ProtocolSender.SendCommand(new BabyTalentWingSet() { babyid = babyId, wingid = (short)wingId });
		}

		public static void RequestItemMake(long babyId, int formulaId)
		{
			ProtocolSender.SendCommand(new BabyItemCombine() { babyid = babyId, skilloutput_id = formulaId });
		}

		/// <summary>
		/// Sends the baby to work at the job of that index.
		/// </summary>
		public static void reqStartBabyWork(long babyId, int job)
		{
			ProtocolSender.SendCommand(new BabyWorkStart() { babyid = babyId, work_type = (byte)job });
		}

		public static void reqAccBabyWork(long babyId)
		{
			ProtocolSender.SendCommand(new BabyWorkAccelerate() { babyid = babyId });
		}

		public static void reqGetWorkReward(long babyId)
		{
			ProtocolSender.SendCommand(new BabyWorkObtainReward() { babyid = babyId });
		}

		public static void reqStopBabyWork(long babyId)
		{
			ProtocolSender.SendProtocol(new BabyWorkCancel() { roleid = LocalPlayer.GetInstance().GetId(), babyid = babyId });
		}

		/// <summary>
		/// Bets on a lottery term: the votes for the second side when oppo is set, else the first.
		/// </summary>
		public static void PlaceBet(int termId, int votes, bool oppo)
		{
			ProtocolSender.SendCommand(new QuizVote() { term_id = termId, flag = (byte)(oppo ? 1 : 0), vote_num = votes });
		}

		/// <summary>
		/// Asks for the terms drawn so far, which the lottery's rank shows.
		/// </summary>
		public static void RequestTermList()
		{
			ProtocolSender.SendProtocol(new QuizTermListGet() { roleid = LocalPlayer.GetInstance().GetId() });
		}

		public static void QuizTopCurGet()
		{
			ProtocolSender.SendCommand(new QuizCurTermInfoGet());
		}

		public static void QuizTopPreGet()
		{
			ProtocolSender.SendCommand(new QuizLatestTermInfoGet());
		}

		/// <summary>
		/// Exchanges lottery points for count of the lucky item.
		/// </summary>
		public static void ExchangeItem(int itemId, int count)
		{
			ProtocolSender.SendCommand(new BuyLuckyItem() { id = itemId, num = count });
		}
	}
}
