/*
 * A daily check-in tile that, on Awake, creates its own non-looping AudioSource and shows the
 * reward as "+coins" unless hideMoney is set. ShowAnimate labels the tile and schedules
 * PlayGetCoins one second later, which credits the coins, switches to the claimed look, fires the
 * animator trigger and plays the sound. SetToHasGet shows the claimed look without paying.
 */
using DataLib;
using UnityEngine;
using UnityEngine.UI;

/**
 * 每日签到单个模块
 * 
 * */
public class DayItem : MonoBehaviour
{
    public Text day;//日期
    public Image image;//外框
    public Text money;//金钱
    public Image hasImage;//是否已经领取

    public int coins;//签到金币

    public bool hideMoney = false;//是否影藏金额

    public Animator showAnimator;//显示动画

    public Color todayColor = Color.white;//今日时间文字的颜色 

    public Color todayMoneyColor = Color.white;//今日时间金额文字的颜色

    public AudioClip sound;//领取音效
    private AudioSource getCoinsAudio;

    private void Awake()
    {
        getCoinsAudio = this.gameObject.AddComponent<AudioSource>();
        // The clip is copied from sound only here, so assigning sound after Awake changes nothing.
        getCoinsAudio.clip = sound;
        getCoinsAudio.loop = false;
        getCoinsAudio.playOnAwake = false;
        showAnimator = GetComponent<Animator>();
        money.text = "+" + coins;
        if (hideMoney)
        {
            money.text = string.Empty;
        }
    }
    /**
     * 动画显示日期
     * */
    public void ShowAnimate()
    {

        day.text = "TODAY";

        // Invoke looks the method up by name, so renaming PlayGetCoins silently stops the payout.
        Invoke("PlayGetCoins", 1.0f);

    }
    /**
     * 领取今日金额
     * */
    private void PlayGetCoins()
    {
        day.color = todayColor;
        money.color = todayMoneyColor;
        // Each run adds coins again: with coins = 50, two ShowAnimate calls add 100.
        Main.Sington().GetUserData().money += coins;
        money.text = "+" + coins;
        image.enabled = false;
        hasImage.enabled = true;
        showAnimator.SetTrigger("GetCoins");

        PlaySound();
    }
    /**
     * 设置成签到已经领取的
     * */
    public void SetToHasGet()
    {
        // The amount is cleared even when hideMoney is false.
        money.text = string.Empty;
        image.enabled = false;
        hasImage.enabled = true;
    }
    /**
     * 设置成未签到
     * */
    public void SetToNoGet()
    {

    }
    /**
     * 播放声音
     * */
    public void PlaySound()
    {
        getCoinsAudio.Play();
    }

}
