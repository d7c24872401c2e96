/*
 * Wanders a chicken between random idle, walk and feed states, each firing an Animator trigger and
 * lasting a set time. While walking it turns gradually toward a random heading, steers off
 * obstacles and keeps a fake shadow on the ground. The shadow shows only when real shadows are
 * disabled.
 */
using UnityEngine;

public class Gallina : MonoBehaviour {
    public GameObject sombra;

    private Transform player;
    private enum stateEnum { idle, feed, walk, warning };
    private stateEnum state;
    private float actionTime;
    Animator animator;
    private Vector3 dir, newDir;
    private float speed = 0.3f;
    private float playerDist = 100f;

    // Start is called before the first frame update
    void Start() {
        player = GameObject.Find("preHeroe").transform;
        animator = GetComponent<Animator>();
        dir = Vector3.zero;
        newDir = Vector3.zero;

        //comprobar si tenemos sombras reales
        if (QualitySettings.shadows == ShadowQuality.Disable) {
            sombra.GetComponent<Renderer>().enabled = true;
        } else {
            sombra.GetComponent<Renderer>().enabled = false;
        }
    }

    // Update is called once per frame
    void Update() {
        // actionTime counts down, and each new state sets a fresh duration.
        actionTime -= Time.deltaTime;

        if (actionTime < 0) {
            selectState();
        }

        // On the first frame actionTime starts at 0, so selectState runs before this line while
        // playerDist is still 100, so the first pick is never warning.
        playerDist = Vector3.Distance(player.position, this.transform.position);

        switch (state) {
            case stateEnum.walk:
                chickenWalk();
                break;
        }

    }

    private void selectState() {
        // The integer Range excludes 3, so idle, walk and feed are equally likely.
        int stateSelected = Random.Range(0, 3);

        switch (stateSelected) {
            case 0:
                state = stateEnum.idle;
                actionTime = 0.7f;
                animator.SetTrigger("idle");

                break;
            case 1:
                state = stateEnum.walk;
                actionTime = Random.Range(0.7f, 3.2f);


                animator.SetTrigger("walk");
                newDir = new Vector3(Random.Range(-1f, 1f), 0f, Random.Range(-1f, 1f));
                newDir.Normalize();
                break;
            case 2:
                state = stateEnum.feed;
                actionTime = 1.7f;
                animator.SetTrigger("feed");
                break;
        }

        //player Collider
        if (playerDist < 0.45f) {
            state = stateEnum.warning;
            actionTime = 1;
            animator.SetTrigger("warning");
        }
    }

    void chickenWalk() {
        // Each frame dir moves 2.5% of the remaining way to newDir, so turns are smooth but depend
        // on frame rate.
        dir = Vector3.Lerp(dir, newDir, 0.025f);
        transform.LookAt(transform.position + dir);

        transform.position += dir * speed * Time.deltaTime;

        //Sombra bajo gallina
        // Sombra
        int layerMask = 1 << 10;
        // Inverted mask: rays hit every layer except 10 and 2.
        layerMask = layerMask | 1 << 2;
        layerMask = ~layerMask;

        RaycastHit hit;
        if (Physics.Raycast(transform.position, -Vector3.up, out hit, 100, layerMask)) {
            sombra.transform.position = hit.point + Vector3.up * 0.015f;
            sombra.transform.LookAt(sombra.transform.position + hit.normal);
            sombra.transform.Rotate(180, 0, 0);
        } else {
            sombra.transform.position = new Vector3(0, -20000f, 0);
        }

        // An obstacle within 0.3 units ahead sets the target heading to the flattened hit normal,
        // turning the chicken away.
        if (Physics.Raycast(transform.position, dir, out hit, 0.3f, layerMask)) {
            newDir = new Vector3(hit.normal.x, 0, hit.normal.z);
        }
    }
}
