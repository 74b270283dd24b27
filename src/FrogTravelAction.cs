/*
 * Reward of one trip: scenery, gold and specialty IDs. PostAction packs them into a
 * "scenery|gold|specialty" string and posts it as a tip and a mail. The static handlers later
 * split that string from a MailInfo. One shows the homecoming tip; the other grants the gold and
 * specialty after a confirmation box and an ad.
 */
using UnityEngine;
using System;
using Qarth;

namespace SydaTia.Game
{
	public class FrogTravelAction:DataDirtyHandler, IAction
	{
		public int m_SceneryID;

		public int m_GoldCount;

		public int m_SpecialtyID;

		public FrogTravelAction()
		{
			SetDirtyRecorder(Frog.dataDirtyRecorder);
		}

		public FrogTravelAction(int sceneryID, int goldCount, int specialID)
		{
			m_SceneryID = sceneryID;
			m_GoldCount = goldCount;
			m_SpecialtyID = specialID;
		}

		public int GetSceneryID()
		{
			return m_SceneryID;
		}

		/// <summary>
		/// The field order here must match the indexes parsed in AddRewardAndShow and
		/// ProcessTipsAction.
		/// </summary>
		public void PostAction()
		{
			string args = string.Format("{0}|{1}|{2}", 
				m_SceneryID, m_GoldCount, m_SpecialtyID);

			MailProcess.S.PostTips(1, args);

			string title = TDLanguageTable.GetFormat("MAIL_TITLE_SENDGOOD",
				DataClassHandler<FrogInfo>.data.m_Name);
			MailProcess.S.PostMail(3, 1, title, args);
		}

		/// <summary>
		/// Cancelling calls callBack(true) without granting anything. Confirming shows an ad with a
		/// two-second wait. The reward is granted when the ad is not shown or grants its reward.
		/// callBack(false) happens only when an ad was shown without a reward.
		/// </summary>
		public static void ProcessMailAction(Action<bool> callBack, MailInfo mail)
		{
			MsgBox.S.CreateBuilder()
				.SetModal(true)
				.SetOKButtonTitle(TDLanguageTable.Get("UI_OK_BUTTON"))
				.SetCancelButtonTitle(TDLanguageTable.Get("UI_CANCEL_BUTTON"))
				.SetUIStyle(MsgBoxUIStyle.Default)
				.SetTitle(TDLanguageTable.Get("UI_Take_Express"))
				.SetContext(TDLanguageTable.Get("UI_WATCH_AD_SURE"))
				.SetCancelListener(() => {
					callBack(true);
				})
				.SetOkListener(() => {
					AdDisplayer.Builder().SetFirstADName("MainRewardVideo")
						.SetAlternativeAdName("MainInter")
						.SetMaxWaitTime(2)
						.SetOnAdShowResultCallback((show, reward, id) => {
							if (show == false || reward)
							{
								AddRewardAndShow(mail);
								callBack(true);
							}
							else
							{
								callBack(false);
							}
						})
						.Show();
					})
					.Show();
		}

		protected static void AddRewardAndShow(MailInfo mail)
		{
			// Item 1 receives the gold from the second field, and the specialty from the third
			// field arrives in a count of 1 or 2.
			string[] targetArray = mail.GetAction().Split('|');
			int sceneID = int.Parse(targetArray[0]);
			int goldCount = int.Parse(targetArray[1]);
			int specialID = int.Parse(targetArray[2]);

			IDCounter[] itemArray = new IDCounter[2];
			itemArray[0] = new IDCounter(1, goldCount);
			itemArray[1] = new IDCounter(specialID, RandomHelper.Range(1, 3));

			DataClassHandler<ItemDB>.data.AddItem2WareHouse(itemArray, true);
			ReceiveItemPanel.ShowReceiveItemPanel(mail.GetSenderID(), itemArray);
		}


		public static void ProcessTipsAction(Action<bool> callBack, MailInfo mail)
		{
			// Only the scenery field is used, to name the place in the tip.
			string[] targetArray = mail.GetAction().Split('|');

			int sceneID = int.Parse(targetArray[0]);
			string frogName = DataClassHandler<FrogInfo>.data.m_Name;
			string sceneName = TDSceneryTable.GetData(sceneID).GetName();
			string content = TDLanguageTable.GetFormat("TIPS_TITLE_BACKHOME", frogName, sceneName);

			MessageTipsPanel.ShowMessageTipsPanel(MessageTipsPanel.UIMode.GREED, content, callBack);
		}
	}
}
