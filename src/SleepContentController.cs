using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.Advertisements;

///Sends the player to sleep, controlling loading time content.
public class SleepContentController : MonoBehaviour
{
    /// <summary>
    /// Types of content that can be shown
    /// </summary>
    public enum ContentType
    {
        StartFixedQuoteAndAll,//At the very start of the game, lots of text
        RandomNight,//Normal nightly sleep
        JourneyFixedQuote,//At the very start of a journey
        Death//Upon death
    }

    /// <summary>
    /// Holds content beign shown now
    /// </summary>
    private class ContentInfo
    {
        private string quote;
        public Sprite image;

        /// <summary>
        /// Create a quote
        /// </summary>
        /// <param name="quote"></param>
        public ContentInfo(string quote)
        {
            this.quote = quote;
        }

        /// <summary>
        /// Create a image
        /// </summary>
        /// <param name="image"></param>
        public ContentInfo(Sprite image)
        {
            this.image = image;
        }

        /// <summary>
        /// Is this a qutoe
        /// </summary>
        /// <returns>Is it</returns>
        public bool isQuote()
        {
            // Content counts as a quote whenever it has no image, so an image entry built from a
            // null sprite becomes a quote with no text.
            return this.image == null;
        }

        /// <summary>
        /// Get the quote
        /// </summary>
        /// <returns></returns>
        public string getQuote()
        {
            // Quotes write a line break as the literal two characters "/n"; this turns them into
            // real newlines.
            return this.quote.Replace("/n", "\n");
        }
    }


    public Button btNext;//The next button
    public Button btPrevious;//The previous button
    public Button btEnergyBar;//The button for earning the energy bar

    public Text tvQuote;//TV to show quotes
    public Image ivTut;//Iv to show tips

    public LoadingAnimation loadingAnimation;//Shows loading animation

    public float fadeOutTime;//How long is fading out
    public float fadeInTime;//How long is fading in

    public Image background;//The background image
    public GameObject contentGameObject;//Contains content

    public Sprite[] tutImages;//All tips

    public string startingQuote;//The starting quote
    public string journeyQuote;//The journey quote
    public string deathQuote;//The death quote
    public string[] quotes;//All quotes

    private List<ContentInfo> contents = new List<ContentInfo>();//Content to show

    private bool xAxisReset;//X axis has been reset
    private float xAxisFlip;//The last time we flipped via the controller

    private ContentType currentlyShowing;//The current content type

    [HideInInspector]
    public int showing;//The one we are showing now in contsnt array

    private bool isShowingSleep;//Showing content?
    private bool isLoading;//Is this loading content?
    private bool continueButtonClicked;//The continue button clicked?

    private bool lastWasQuote;//Was the last loaded a quote?

    private bool shownAd;//Has the user already watched the ad?
    
    void Start()
    {

        // Gamepad users page with the dpad or stick, so the on-screen buttons stop responding to
        // clicks while a controller is in use.
        btNext.enabled = (InputController.getInput() != InputController.InputType.Controller);
        btPrevious.enabled = (InputController.getInput() != InputController.InputType.Controller);
        
        btEnergyBar.gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        if (this.isShowingSleep)
        {
            if (InputController.getInput() == InputController.InputType.Controller)
            {
                if (GPInputController.getInstance().getSoloGamePad().getDpadRightButton().down)
                {
                    onNextButton();
                }
                if (GPInputController.getInstance().getSoloGamePad().getDpadLeftButton().down)
                {
                    onPreviousButton();
                }
                // 0.8 deflection flips once and latches xAxisReset so holding the stick doesn't
                // flip every frame.
                if (GPInputController.getInstance().getSoloGamePad().getRightAnalog().xAxis.value > 0.8f && !xAxisReset)
                {
                    xAxisReset = true;
                    xAxisFlip = Time.time;
                    onNextButton();
                }
                if (GPInputController.getInstance().getSoloGamePad().getRightAnalog().xAxis.value < -0.8f && !xAxisReset)
                {
                    xAxisReset = true;
                    xAxisFlip = Time.time;
                    onPreviousButton();
                }
                // The latch clears when the stick returns inside ±0.4, or 2 s after the last flip,
                // so holding the stick repeats every 2 s. && binds tighter than ||.
                if (Time.time - xAxisFlip > 2|| GPInputController.getInstance().getSoloGamePad().getRightAnalog().xAxis.value < 0.4f && GPInputController.getInstance().getSoloGamePad().getRightAnalog().xAxis.value > -0.4f)
                {
                    if (xAxisReset)
                    {
                        xAxisReset = false;
                    }
                }
                if (GPInputController.getInstance().getSoloGamePad().getAButton().down)
                {
                    onContinueButton();
                }
            }
            else if (InputController.getInput() == InputController.InputType.Keyboard)
            {
                if (Input.GetKeyDown(KeyCode.D) || Input.GetKeyDown(KeyCode.RightArrow))
                {
                    onNextButton();
                }
                if (Input.GetKeyDown(KeyCode.A) || Input.GetKeyDown(KeyCode.LeftArrow))
                {
                    onPreviousButton();
                }
            }
            

            // The reward offer is hidden on death and after one use per screen; it is checked each
            // frame because ad readiness can change at any time.
            if (currentlyShowing != ContentType.Death && !shownAd && adReadyToShow())
            {
                btEnergyBar.gameObject.SetActive(true);
            }
            else
            {
                btEnergyBar.gameObject.SetActive(false);
            }


        }
    }

    /// <summary>
    /// Resets the per-screen flags, then builds the content either after the background fades in or
    /// at once on a fully black background.
    /// </summary>
    public void setUpContent(ContentType content, bool fadeIn)
    {
        currentlyShowing = content;
        isLoading = true;
        continueButtonClicked = false;
        shownAd = false;
        GetComponent<Canvas>().enabled = true;
        if (fadeIn)
        {
            contentGameObject.SetActive(false);
            // The content object stays hidden during the fade; showContent turns it back on when
            // the fade ends.
            StartCoroutine(fadeBackground(0, 1, fadeInTime, showContent));
        }
        else
        {
            background.color = new Color(0, 0, 0, 1);
            showContent(false);
        }
    }

    /// <summary>
    /// Set up visuals for the show content
    /// </summary>
    /// <param name="s"></param>
    void showContent(bool s)
    {
        // Its bool is unused; it only exists to fit the Action<bool> callback of fadeBackground.
        Debug.Log("Show Content");
        contentGameObject.SetActive(true);

        this.isShowingSleep = true;//We are showing sleep visuals!
        this.contents.Clear();//Clear out contents

        showing = 0;//We are showing the one that is the start
        switch (currentlyShowing)
        {
            case ContentType.StartFixedQuoteAndAll://Start text with tips and quotes
                this.contents.Add(new ContentInfo(startingQuote));
                foreach (Sprite s2 in tutImages)
                {
                    this.contents.Add(new ContentInfo(s2));
                }
                break;
            case ContentType.RandomNight://Random day
                // Nightly content alternates between a random quote and a random tip; lastWasQuote
                // carries over between nights.
                if (lastWasQuote)
                {
                    this.contents.Add(new ContentInfo(getRandomQuote()));
                }
                else
                {
                    this.contents.Add(new ContentInfo(getRandomTutorial()));
                }
                lastWasQuote = !lastWasQuote;
                break;
            case ContentType.JourneyFixedQuote://Journey quote
                this.contents.Add(new ContentInfo(journeyQuote));
                break;
            case ContentType.Death://On death show you are dead on loading animation and the death quote
                loadingAnimation.showYouAreDead();
                this.contents.Add(new ContentInfo(deathQuote));
                break;
        }
        setUpVisuals();//Setup visuals
    }

    /// <summary>
    /// Set up shown visuals
    /// </summary>
    void setUpVisuals()
    {
        // Clamps the index to the list, so extra next or previous presses at either end do
        // nothing. An empty list would still throw when it is read below.
        if (showing >= contents.Count)
        {
            showing = contents.Count - 1;
        }
        if (showing < 0)
        {
            showing = 0;
        }
        // Buttons appear only when there is a page in that direction; a single page hides both.
        btNext.gameObject.SetActive(showing < contents.Count -1);
        btPrevious.gameObject.SetActive(showing > 0);
        if (contents[showing].isQuote())
        {
            tvQuote.enabled = true;
            ivTut.enabled = false;
            tvQuote.text = contents[showing].getQuote();
        }
        else
        {
            tvQuote.enabled = false;
            ivTut.enabled = true;
            ivTut.sprite = contents[showing].image;
        }
        if (isLoading)
        {
            loadingAnimation.tryShowLoading();
        }
        else
        {
            loadingAnimation.tryShowStartGame();
        }
    }


    public void onPreviousButton()
    {
        showing--;
        setUpVisuals();
    }

    public void onNextButton()
    {
        showing++;
        setUpVisuals();
    }

    public string getRandomQuote()
    {
        // Range with ints excludes the upper bound, so any index is valid; an empty array makes it
        // throw.
        return quotes[UnityEngine.Random.Range(0, quotes.Length)];
    }

    public Sprite getRandomTutorial()
    {
        return tutImages[UnityEngine.Random.Range(0, tutImages.Length)];
    }

    public void onContinueButton()
    {
        Debug.Log("Continue!");
        // Presses made while still loading are ignored, so they can't skip the load.
        if (!isLoading)
        {
            continueButtonClicked = true;
        }
    }

    public void onEnergyBar()
    {
        Debug.Log("Earn Energy Bar!");
        // Set before showing, so the offer disappears at once and only one ad is shown per sleep,
        // whatever the result.
        shownAd = true;

        ShowOptions so = new ShowOptions();
        so.pause = false;
        so.resultCallback = (ShowResult result) => {
            Debug.Log(result.ToString());
            // The reward is only given when the video is watched to the end; a skipped or failed
            // ad gives nothing.
            if (result == ShowResult.Finished)
            {
                Debug.Log("Give Energy Bar!");
                GoogleAnalytics.logScreen("Energy Bar Give Via Ad");
                HUDController.instance.addItem(new InventoryItem(InventoryItem.Item.EnergyBar, 1),true,true);
            }
            else
            {
            }
        };
        Advertisement.Show("rewardedVideoZone", so);
    }

    public bool adReadyToShow()
    {
        return Advertisement.isReady("rewardedVideoZone");
    }

    /// <summary>
    /// Hide all visuals
    /// </summary>
    /// <param name="fadeOut"></param>
    public void hideAll(bool fadeOut)
    {
        Debug.Log("Hide All");
        this.isShowingSleep = false;
        // The canvas must stay on while the fade runs; the recursive call with false turns it off
        // afterwards.
        GetComponent<Canvas>().enabled = true;
        if (fadeOut)
        {
            contentGameObject.SetActive(false);
            StartCoroutine(fadeBackground(1, 0, fadeOutTime, hideAll));
        }
        else
        {
            background.color = new Color(0, 0, 0, 0);
            GetComponent<Canvas>().enabled = false;
            contentGameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Fade background image
    /// </summary>
    /// <param name="from"></param>
    /// <param name="to"></param>
    /// <param name="fadeTime"></param>
    /// <param name="after"></param>
    /// <returns></returns>
    IEnumerator fadeBackground(float from,float to,float fadeTime, Action<bool> after)
    {
        // Uses unscaled time so the fade still runs when the game is paused with timeScale 0.
        float startTime = Time.unscaledTime;
        while (Time.unscaledTime - startTime < fadeTime)
        {
            float t = (Time.unscaledTime - startTime) / fadeTime;

            background.color = new Color(0, 0, 0, Mathf.Lerp(from, to, t));
            yield return null;
        }
        // Sets the exact end alpha, because the loop can stop short of t = 1.
        background.color = new Color(0, 0, 0, to);
        after(false);

    }
    /// <summary>
    /// Stop showing loading animation because user has been let
    /// </summary>
    public void onLoadingDone()
    {
        Debug.Log("Done Loading");
        isLoading = false;
        setUpVisuals();
        
    }

    public bool shouldContinue()
    {
        return continueButtonClicked;
    }
}
