/*
 * Each enable resets the bottle's scale, picks one random index for both its mesh and sauce
 * material, and hides the sauce collider. PlayBottleAnim plays the bottle animation, and FireSauce
 * then starts the particles and enables the collider.
 */
using UnityEngine;

public class SauceBottle : MonoBehaviour {

    public ParticleSystem sauceParticles;
    ParticleSystemRenderer sauceParticlesRenderer;

    MeshFilter thisMeshFilter;

    public Mesh[] bottleMeshes;
    public Material[] sauceMaterials;

    public GameObject sauceCollider;

    public Animation bottleAnim;

    int index;

    Vector3 startSize;

    WaitForSeconds chargeWait = new WaitForSeconds ( 0.6f );

    void Awake ()
    {
        thisMeshFilter = GetComponent<MeshFilter> ();

        sauceParticlesRenderer = sauceParticles.GetComponent<ParticleSystemRenderer> ();

        startSize = transform.localScale;
    }   

    void OnEnable ()
    {
        transform.localScale = startSize;

        // One index drives both arrays, so sauceMaterials must be paired with bottleMeshes and be
        // at least as long.
        index = Random.Range ( 0 , bottleMeshes.Length );

        thisMeshFilter.mesh = bottleMeshes[index];

        sauceParticlesRenderer.material = sauceMaterials[index];

        sauceCollider.SetActive ( false );
    }
    public void PlayBottleAnim ()
    {
        bottleAnim.Play ();
    }
    public void FireSauce ()
    {
        sauceParticles.Play ();

        sauceCollider.SetActive ( true );
    }
}
