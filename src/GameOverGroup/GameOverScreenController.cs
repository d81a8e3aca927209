/*
 * Drives the game-over screen: each time it is enabled it shows a random quote and the session's
 * score and gems. Taps are forwarded to Action_ handlers through
 * ButtonClickAnimation.ProcessInput. The handlers go home, show full-screen ads and share to
 * Facebook. Quotes are parsed once in Awake into a QuoteList, after which the text asset reference
 * is dropped. The static isVisible flag follows OnEnable and OnDisable so other screens can check
 * it.
 */
using UnityEngine;
using System.Collections.Generic;

namespace GameOverGroup
{
    public class QuoteList
    {
        int totalSize;
        List<string> quoteElements = new List<string>();
        public QuoteList(string rawData)
        {
            char separator = '\u0002' ;
            // Each newline-separated line becomes one quote except the final segment, which is
            // skipped; it is empty when the text ends with a newline.
            string[] lines = rawData.Split('\n');
            for(int i=0;i< lines.Length - 1 ;++i)
            {
                string[] parts = lines[i].Split(separator);
                quoteElements.Add(parts[0] + "\n[FCAF18]" + parts[1] + "[-]");
            }
			System.GC.Collect();
            totalSize = quoteElements.Count;
        }
        
        public string GetRandom()
        {
            // Integer Random.Range excludes its max, so any index from 0 to totalSize-1 can be
            // picked; an empty list throws.
            return quoteElements[ Random.Range(0, totalSize) ];
        }
    }
    
    public class GameOverScreen : MonoBehaviour 
    {
        /////////////////////
        /////////////////////
        public Camera guiCamera;
        public TextAsset quotesTextAsset;
        public QuoteList quoteList;
        public UILabel quoteLabel;
        public static bool isVisible;
        public TextMesh scoreText;
        public TextMesh gemsText;
        public static  GameOverScreen Instance;

        private bool fullScreenAdAvailable;
        private FullScreenAd fullScreenAd;
		int adFunctionCallCounter;
		int adCallThreshold = 3;
		private string picLink = "http://cdn.example/g/icon/fateoffreedom_1.png";
        public string gameLinkDescription = "Play this unique running game and help Melons to get get Freedom!!";
		public static string LinkFeed = "https://apps.facebook.com/YOUR_APP_NAMESPACE";

        /////////////////////
        /////////////////////
		private void DecodeQuoteList()
        {
			quoteList = new QuoteList(quotesTextAsset.text);
            // Clearing the reference means this component no longer holds the raw text when unused
            // assets are unloaded.
            quotesTextAsset = null;
            Resources.UnloadUnusedAssets();
		}
        
		void OnDisable()
		{
			isVisible = false;
		}
		
		void OnEnable()
		{
			isVisible = true;
			
			// quoteList is built in Awake, which runs before this object's first OnEnable.
			quoteLabel.text = quoteList.GetRandom();
			
			SetScores();
		}
		/////////////////////
		void SetScores()
		{
			scoreText.text = GameResetDelegate.ScoreInCurrentSession.ToString();
			gemsText.text = GameResetDelegate.GemsInCurrentSession.ToString();
		}
		/////////////////////
		/////////////////////

		void Awake()
		{
			Instance = this;
			DecodeQuoteList();
		}
		
        
        /////////////////////
        /////////////////////
        
        public bool isFullScreenAdAvailable
        {   get { return fullScreenAdAvailable; } }

        public void LoadFullScreen()
        {
			fullScreenAd = new FullScreenAd();
			// Availability is set only by the load callback, so ShowFullScreen does nothing until
			// loading finishes; each call replaces the previous ad object.
			fullScreenAd.Load(() => fullScreenAdAvailable = true);
		}
        
        /// <summary>
        /// Returns true on every adCallThreshold-th call and then picks a new threshold of 4 or 5,
        /// because integer Random.Range excludes 6. The first true comes on call 3, and the next
        /// after 4 or 5 more calls.
        /// </summary>
        public bool CanShowFullScreen()
        {
			adFunctionCallCounter++;
			if(adFunctionCallCounter >= adCallThreshold )
			{
				adCallThreshold = Random.Range(4, 6);
				adFunctionCallCounter = 0;
				return true;
			}
            return false;
        }
        
        public void ShowFullScreen()
        {
			// A loaded ad shows once.
			if(isFullScreenAdAvailable)
			{
				fullScreenAd.Show();
				fullScreenAdAvailable = false;
			}
        }
	    
		/////////////////////
		/////////////////////
		void Start()
		{
		}

		void Update()
		{
			ButtonClickAnimation.ProcessInput(this, guiCamera);
		}

		/// <summary>
		/// Frees memory and shows any loaded ad before handing control to
		/// GameResetDelegate.GoToHome.
		/// </summary>
		void Action_GoHome()
		{
			System.GC.Collect();
			Resources.UnloadUnusedAssets();
            ShowFullScreen();
            GameResetDelegate.Instance.GoToHome();            
		}	
        
        
        void Action_FacebookInviteFriends()
        {
			if(!FacebookHandleNew.Instance.isLoggedIn)
			{
				FacebookHandleNew.Instance.Login(
            		()=>
            		{
            			// Runs only after a successful login, because Login skips its callback on
            			// error; the request then follows two seconds later.
            			Invoke("Code_FacebookInviteFriends",2);
            		});
			}
			else
			{
				Code_FacebookInviteFriends();
			}
        }
        
        void Code_FacebookInviteFriends()
        {
			FacebookHandleNew.Instance.InviteFriends2Play(
				gameLinkDescription, 
				LinkFeed,
				"Play Fate Of Freedom - Melon Run"
			);
        }

		void Action_FacebookFeed()
        {
			if(!FacebookHandleNew.Instance.isLoggedIn)
			{
				FacebookHandleNew.Instance.Login(
            		()=>
            		{
            			// Same login-then-delay path as the invite action.
            			Invoke("Code_FacebookFeed",2);
            		});
			}
			else
			{
				Code_FacebookFeed();
			}
		}
		
		void Code_FacebookFeed()
        {
			FacebookHandleNew.Instance.Feed(
				LinkFeed,
				"My Score High score is "+ GameResetDelegate.HighScore+". Can you beat my score?",
				"Fate Of Freedom",
				gameLinkDescription ,
				picLink
			);
		}
    }
}
