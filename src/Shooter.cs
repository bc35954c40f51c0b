/*
 * Controls the player's ball launcher. It picks the next ball colour from Tower and grows the ball
 * through an animated value. Clicks become shots by a raycast onto an unlocked Block, which lowers
 * the level's ball count before raising BallShot. After the last ball it may show a revive button
 * and starts a timer that ends the level as lost unless revive was pressed. A completed revive
 * video adds extra balls and turns on easiest-colour sampling until the next refresh.
 */
using UnityEngine;
using UnityEngine.UI;

public sealed class Shooter : Singleton<Shooter>
{
    /// <summary>
    /// Shown after the last ball only when the video flag allows it; hidden again on revive or when
    /// the timer ends.
    /// </summary>
    public GameObject ReviveBtn;
    /// <summary>
    /// Set by Revive so that OnChronoEnded returns early instead of ending the level.
    /// </summary>
    private bool isClickRevive = false;
    private const string FORMATTER = "{0}";
    private float ballSize;
    private Transform ballTransform;
    private MeshRenderer ballMeshRenderer;
    private Animatronic.Value growth;
    [SerializeField] private Text text;
    private Vector3 hitPoint;
    private Block hitBlock;
    private bool hitValidated;
    private int currentColor;
    private bool selectEasiestColor;

    public override int GetPriority()
    {
        return -1;
    }

    protected override void Awake()
    {
        base.Awake();
        ballSize = Parameters.BALL_SIZE;
        ballTransform = transform.GetChild(0);
        ballMeshRenderer = ballTransform.GetComponent<MeshRenderer>();
        growth = new Animatronic.Value(2, Animatronic.Value.LerpType.MagicalSinus, OnGrowth);
    }

    private void OnGrowth(float value)
    {
        // While the counter is hidden the ball is not resized, except after a win, so the backward
        // shrink still plays then.
        if (!text.enabled && !Controller.HasWon())
            return;

        // For example, a value of 0.5 with a ballSize of 0.1 gives a scale of 0.05.
        var size = value * ballSize;
        
        ballTransform.localScale = new Vector3(size, size, size);
    }

    protected override void OnRefresh(Level level)
    {
        // Level 1 always starts on the tutorial colour; other levels sample one.
        switch ((int) level)
        {
            case 1:
                SelectColor(Parameters.TUTORIAL_START_BALL_COLOR);
                break;
            default:
                SelectColor();
                break;
        }
        // The ball stays at zero scale until OnReadyToStart plays the growth.
        ballTransform.localScale = new Vector3(0, 0, 0);
        text.text = string.Format(FORMATTER, level.ballsLeft);
        // Turns off the easiest-colour mode that a continue switched on.
        selectEasiestColor = false;
    }

    protected override void OnReadyToStart()
    {
        ballMeshRenderer.enabled = true;
        growth.PlayForward();
        text.enabled = true;
    }

    protected override void OnBallShot(Vector3 destination, Block target)
    {
        SingletonMonoBehaviour<VoiceManager>.instance.ShootVoice();
        Ball ball = Ball.Get();
        
        ball.Shoot(ballSize, currentColor, ballTransform.position, destination, target);
        Level level = Neuron.GetCurrentLevel();
        // After the last ball the ball and counter are hidden, revive is offered if the video flag
        // is set, and the timer decides the loss.
        if (level.ballsLeft == 0)
        {
            ballTransform.localScale = new Vector3(0, 0, 0);
            text.enabled = false;

            ReviveBtn.SetActive(MarReceive.GetInstance().getVideoFlag());
            isClickRevive = false;
            Chrono.Run(Parameters.TIME_BEFORE_LOSE, OnChronoEnded);

            return;
        }
        if (level.ballsLeft == 1)
            CenterText.i.Play(0, "neutral");
        
        text.text = string.Format(FORMATTER, level.ballsLeft);
        SelectColor();
        growth.PlayForward();

    }

    /// <summary>
    /// Hides the button and flags the revive before showing the video, so the pending timer
    /// callback does not end the level.
    /// </summary>
    public void Revive()
    {
        ReviveBtn.SetActive(false);
        isClickRevive = true;
        /* Result 측정을 위해 광고성공여부 상관없이 함수 호출  */
        ClickObject.GetInstance().OnshowVideo();
    }

    protected override void OnLevelEnded(bool win)
    {
        // Stops the loss timer that the last shot may have started.
        Chrono.Stop();
        growth.PlayBackward();
        text.enabled = false;

        // Use only for ads time
        OnIntersClick();
    }

    public void VideoBackSuccess()
    {
        // A successful video counts as fully watched and grants the continue.
        OnVideoWatched(true);
    }

    public void VideoBackFail()
    {
        // A failed video ends the level as lost.
        Controller.Loses();
    }

    private void OnChronoEnded()
    {
        if (isClickRevive) return;

        ReviveBtn.SetActive(false);
        SingletonMonoBehaviour<AgainText>.instance.Show();
        Controller.Loses();
    }

    private void OnIntersClick()
    {
        Controller.Loses();
        ClickObject.GetInstance().CanShowAd = true;
    }

    private void OnContinueDecided(bool decision)
    {
        if (decision)
            Play3Balls();
        else
            Controller.Loses();
    }

    private void OnVideoFailedToShow()
    {
        // A video that fails to show still grants the continue, the same as a completed one.
        OnVideoWatched(true);
    }

    private void OnVideoWatched(bool complete)
    {
        if (complete)
        {
            // The extra balls of a continue. selectEasiestColor stays on until the next OnRefresh.
            Neuron.GetCurrentLevel().ballsLeft += Parameters.EXTRA_BALLS_ON_CONTINUE;
            selectEasiestColor = true;
            text.text = string.Format(FORMATTER, Neuron.GetCurrentLevel().ballsLeft);
            SelectColor();
            text.enabled = true;
            growth.PlayForward();
            // Shows the extra-balls text a quarter second later; Invoke finds Play3Balls by name,
            // so renaming that method breaks this call.
            Invoke("Play3Balls", 0.25f);
        }
        else
            Controller.Loses();
    }

    private void Play3Balls()
    {
        // Shows the number of extra balls granted in the centre text.
        CenterText.i.Play(Parameters.EXTRA_BALLS_ON_CONTINUE, "positive2");
    }

    public void AnticipateShoot()
    {
        // Reset first so that any early return leaves Shoot to raycast again when it runs.
        hitValidated = false;
        if (Controller.HasWon())
            return;
        Level level = Neuron.GetCurrentLevel();
        if (level.ballsLeft == 0)
            return;

        // The pointer is clamped to the screen, so a press outside the window aims at the nearest
        // edge.
        var input = new Vector3(Mathf.Clamp(Input.mousePosition.x, 0, Screen.width), Mathf.Clamp(Input.mousePosition.y, 0, Screen.height), 0);
        var ray   = Camera.main.ScreenPointToRay(input);
        RaycastHit hit;

        // Only hits within 1000 units count.
        if (!Physics.Raycast(ray, out hit, 1000))
            return;
        Block block = hit.transform.GetComponent<Block>();
        if (block == null || block.IsLocked())
            return;

        // Caches the aimed block and point so Shoot can use them instead of aiming again.
        hitValidated = true;
        hitBlock     = block;
        hitPoint     = hit.point;
    }

    public void Shoot()
    {
        if (Controller.HasWon())
            return;

        Level level = Neuron.GetCurrentLevel();
        if (level.ballsLeft == 0)
            return;

        // A hit cached by AnticipateShoot takes precedence; otherwise the current pointer is
        // raycast under the same rules.
        if (hitValidated)
        {
            // The count drops before BallShot is raised, so anything reading ballsLeft during that
            // event sees the count after this shot.
            level.ballsLeft--;
            Neuron.BallShot(hitPoint, hitBlock);
        }
        else
        {
            var input = new Vector3(Mathf.Clamp(Input.mousePosition.x, 0, Screen.width), Mathf.Clamp(Input.mousePosition.y, 0, Screen.height), 0);
            var ray   = Camera.main.ScreenPointToRay(input);
            RaycastHit hit;

            if (!Physics.Raycast(ray, out hit, 1000))
                return;
            Block block = hit.transform.GetComponent<Block>();
            if (block == null || block.IsLocked())
                return;

            level.ballsLeft--;
            Neuron.BallShot(hit.point, block);
        }
    }

    public void ChangeColorIfNeeded(int color)
    {
        // The ball is kept when it already has the given colour; any other colour triggers a new
        // sample and regrowth.
        if (currentColor == color)
            return;
        ForceChangeColor();
    }

    public void ForceChangeColor()
    {
        SelectColor();
        growth.PlayForward();
    }

    private void SelectColor(int notRandom = -1)
    {
        // notRandom defaults to -1 and is passed to Tower.SampleColor with the easiest-colour
        // flag.
        var color = Tower.SampleColor(notRandom, selectEasiestColor);

        // Resamples up to 10 times to avoid repeating the current colour, and keeps a repeat after
        // 10 matches. These resamples pass neither the requested colour nor the easiest-colour
        // flag.
        for (var i = 0; currentColor == color && i < 10; ++i)
            color = Tower.SampleColor();

        currentColor = color;
        // Raises ColorSelected with the Color that Tower gives for the chosen index.
        Neuron.ColorSelected(Tower.GetColor(color));
    }

    protected override void OnColorSelected(Color color)
    {
        ballMeshRenderer.material.color = color;
    }

    public int GetColor()
    {
        return currentColor;
    }

    /// <summary>
    /// Sets the size directly, without the growth animation; later growth steps scale to this size.
    /// </summary>
    public void UASetBallSize(float size)
    {
        ballSize = size;
        ballTransform.localScale = new Vector3(ballSize, ballSize, ballSize);
    }

    /// <summary>
    /// Replaces the level's remaining balls and refreshes the counter.
    /// </summary>
    public void UASetBallsLeft(int count)
    {
        Level level     = Neuron.GetCurrentLevel();
        level.ballsLeft = count;
        text.text = string.Format(FORMATTER, level.ballsLeft);
    }
}
