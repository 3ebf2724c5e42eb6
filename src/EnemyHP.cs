/*
 * Holds an enemy's health, shows it on a slider and plays hit sounds at the stored effects volume,
 * which Update refreshes whenever the stored value changes.
 */
using UnityEngine;

using UnityEngine.UI;
[RequireComponent(typeof(Transform))]
public class EnemyHP : MonoBehaviour
{
    private Transform thisTransform;
    public float health = 100;
    public Slider healthSlider;
    public AudioClip[] audioClipHit;

    public AudioClip audioClipHit2;
    float volumeFX;
    void Awake()
    {
        volumeFX = StoreSFXValue.GetValue();
        thisTransform = GetComponent<Transform>();
        // The slider starts full, with its maximum equal to the starting health.
        healthSlider.value = healthSlider.maxValue = health;
    }
    void Update()
    {
        if (!StoreSFXValue.IsEquals(volumeFX))
        {
            volumeFX = StoreSFXValue.GetValue();
        }
    }
    public void GetDamage(float damage)
    {
        // No clamping: health can go below zero, and both the slider and a scream follow every
        // hit, blocked or not.
        health -= damage;
        healthSlider.value = health;
        Scream();
    }

    private void Scream()
    {
        int i = Random.Range(0, audioClipHit.Length);
        // Picks any clip in the array; screams play at a quarter of the effects volume, while Harm
        // plays at full volume.
        AudioSource.PlayClipAtPoint(audioClipHit[i], thisTransform.position, volumeFX / 4);
    }
    public void Harm()
    {
        AudioSource.PlayClipAtPoint(audioClipHit2, thisTransform.position, volumeFX);
    }
    public void DestroyCanvas()
    {
        healthSlider.gameObject.SetActive(false);
    }
}
