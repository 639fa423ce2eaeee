/*
 * Drives a discus throw in which held input charges a power value, an oscillating angle is picked,
 * and the disk is then launched as a physics body. Update charges animation_count through
 * ThrowPowerSet while input is held and spins the thrower. LateUpdate sweeps the angle through
 * AngleSelection once CanSetAngle is on. diskThrowCalling combines the power and the angle into
 * the disk's velocity. A stored tutorial value of 0 routes play through timed hints that pause
 * power input and hold back angle selection.
 */
#pragma warning disable 0108
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;
using System;
using Random = UnityEngine.Random;

public class DiskHero : MonoBehaviour
{
    public GameObject progressBarFrame;

    public Image progressBar;

    public float animation_count;
    public float animation_cancel;
    public float animation_Speed;
    public float angleSpeed;
    public bool IsHero = true;

    public bool DiscThrow;
    public GameObject Disk;
    public GameObject angle;

    public GameObject faceDirection;

    Animator anim;

    public Image throwProgressBar;

    public bool throwCheck;

    public float y_val;
    public bool y_bar;

    public float maxSpeed;

    public float multiplier;

    public Vector3 throwDirection;

    public string name;

    public bool CanSetThrow;

    public bool setThrow;
    public Vector3 ClickPos;

    public float speedCount;

    public float barSpeed;

    public float extraTapValue;

    public float amount;

    public float TurningSpeed;

    public GameObject Angle;

    public bool CanSetAngle;

    public bool angleMoving;

    public bool GameStartCheck;

    public bool CanSetPower;

    public bool SwingHero;

    public event Action ThroughEvent;

    Vector3 dir = Vector3.zero;

    public GameObject Manager;

    public bool ThrowhAuto;

    public GameObject[] UIElements;

    public int Tutorial;

    public GameObject hintText;

    public GameObject Tap_Image;

    public bool tapBool;

    public bool pauseHint;

    public bool angleSelPause;

    public bool pauseThrow;

    public LayerMask ignoreLayer;

    void Start()
    {
        progressBarFrame.SetActive(false);

        hintText.SetActive(false);

        // PlayerPrefs.GetInt returns 0 when the key is absent, so a player with no stored value
        // runs the tutorial branches, which test for 0.
        Tutorial = PlayerPrefs.GetInt("disk_tutorial");

        for (int i = 0; i < UIElements.Length; ++i)
        {
            UIElements[i].SetActive(true);
        }
        SwingHero = true;
        IsHero = true;
        maxSpeed = GameDirector.instance.GameStateManager.GetGameSkill(GameDirector.instance.SelectedTeam.id, GameDirector.instance.gameSelectionManager.GetNextGame().id).skillValue;
        Debug.Log("Disk Hero MaxSpeed: " + maxSpeed);
        name = "Sam";
        anim = GetComponent<Animator>();

        CanSetAngle = false;
        CanSetThrow = false;
        setThrow = false;
        throwCheck = false;

        // Higher skill gets a smaller multiplier, so launch speed (animation_count * multiplier)
        // grows more slowly than the cap does: maxSpeed 4.0 picks 325, and a charge of 4.0 gives a
        // speed of 1300. A maxSpeed below 3 or above 6 matches no band and leaves multiplier at
        // its serialized value.
        if (maxSpeed >= 3f && maxSpeed < 3.3f)
            multiplier = 350;
        else if (maxSpeed >= 3.3f && maxSpeed < 3.6f)
            multiplier = 335;
        else if (maxSpeed >= 3.6f && maxSpeed < 3.9f)
            multiplier = 328;
        else if (maxSpeed >= 3.9f && maxSpeed < 4.2f)
            multiplier = 325;
        else if (maxSpeed >= 4.2f && maxSpeed < 4.5f)
            multiplier = 319;
        else if (maxSpeed >= 4.5f && maxSpeed < 4.8f)
            multiplier = 310;
        else if (maxSpeed >= 4.8f && maxSpeed < 5.1f)
            multiplier = 300;
        else if (maxSpeed >= 5.1f && maxSpeed < 5.4f)
            multiplier = 290;
        else if (maxSpeed >= 5.4f && maxSpeed < 5.7f)
            multiplier = 282;
        else if (maxSpeed >= 5.7f && maxSpeed < 6f)
            multiplier = 272;
        else if (maxSpeed == 6f)
            multiplier = 263;
    }

    public IEnumerator tapShow()
    {
        yield return new WaitForSeconds(1f);
        tapBool = true;
        Tap_Image.SetActive(true);
        hintText.SetActive(true);
        hintText.GetComponent<Text>().text = "tap and hold to set power and direction";
        yield return new WaitForSeconds(3);
        Tap_Image.SetActive(false);
        hintText.SetActive(false);
    }

    public IEnumerator ThrowPause()
    {
        Debug.Log("ThrowPause Method");
        pauseHint = true;
        hintText.SetActive(true);
        hintText.GetComponent<Text>().text = "Tap once to select angle and throw discus";
        yield return new WaitForSeconds(3f);
        hintText.SetActive(false);
        angleSelPause = true;
    }

    public IEnumerator restartTutorial()
    {
        StopCoroutine("tapShow");
        hintText.SetActive(true);
        hintText.GetComponent<Text>().text = "Tutorial not completed. Try again";
        yield return new WaitForSeconds(3);
        hintText.SetActive(false);
        PlayerPrefs.SetInt("tutorial_foul",1);
        Manager.GetComponent<MainGameController>().restart();
    }

    void angleSet()
    {
        GameStartCheck = true;
    }

    public void Tap()
    {
        // Each tap adds 0.5 only while the count is at or below maxSpeed, so the count can end up
        // to 0.5 over the cap, e.g. 4.0 becomes 4.5 with maxSpeed 4. Taps are ignored while
        // pauseHint holds.
        if (animation_count <= maxSpeed && !pauseHint)
        {
            animation_count = animation_count + 0.5f;
        }

        animation_cancel = 0;
    }

    public void diskThrowCalling()
    {
        hintText.SetActive(false);
        if (!throwCheck)
        {
            // StopHero clears SwingHero 3 s after release, which ends the rotation applied in
            // Update.
            StartCoroutine(StopHero());
            for (int i = 0; i < UIElements.Length; ++i)
            {
                UIElements[i].SetActive(false);
            }
            // ThroughEvent fires here and again from DiskThrow one second later, so subscribers
            // see two calls per throw.
            ThroughEvent();
            StartCoroutine(DiskThrow());
            throwCheck = true;
            Debug.Log("animation count: " + animation_count);

            throwDirection.y = transform.rotation.y;

            Disk.AddComponent<Rigidbody>();
            Disk.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;

            Debug.Log("(ANGLE) y_val: " + amount);


            float angle = 0;
            Vector3 axis = Vector3.zero;

            transform.rotation.ToAngleAxis(out angle, out axis);

            Debug.Log("true");
            RaycastHit hit = new RaycastHit();
            // The ray is cast along faceDirection's right axis for up to 1000 units against every
            // layer not in ignoreLayer. The name of the collider it hits picks the base direction
            // below, which is then rotated by amount degrees and scaled by animation_count *
            // multiplier.
            Physics.Raycast(transform.position, faceDirection.transform.right, out hit, 1000.0f,~ignoreLayer);
            if (hit.collider != null && hit.collider.name == "Restricted Direction Left") {
				dir = Quaternion.AngleAxis (amount, Vector3.forward) * Vector3.back;
				Debug.Log ("Restricted Direction Left");
				Debug.Log ("Direction is " + dir);
				Disk.transform.parent = null;
				Disk.GetComponent<Rigidbody> ().velocity = (dir * animation_count * multiplier);
				Debug.Log ("velocity is "+Disk.GetComponent<Rigidbody> ().velocity);
			} else if(hit.collider != null && hit.collider.name == "Restricted Direction Right"){
				Debug.Log ("Restricted Direction Right");
				dir = Quaternion.AngleAxis (amount, Vector3.forward) * Vector3.forward;
				Disk.transform.parent = null;
				Disk.GetComponent<Rigidbody>().velocity = (dir * animation_count * multiplier);
				Debug.Log ("velocity is "+Disk.GetComponent<Rigidbody> ().velocity);
			}else if(hit.collider != null && hit.collider.name == "Restricted Direction Back"){
				Debug.Log ("Restricted Direction Back");
				// With amount 45 this rotates right about the Z axis to about (0.71, 0.71, 0).
				dir = Quaternion.AngleAxis (amount, Vector3.forward) * Vector3.right;
				Debug.Log ("Direction is " + dir);
				Debug.Log ("animation count is " + animation_count);
				Disk.transform.parent = null;
				Disk.GetComponent<Rigidbody>().velocity = (dir * animation_count * multiplier);
				Debug.Log ("velocity is "+Disk.GetComponent<Rigidbody> ().velocity);
			}
			else{
				// When no named collider is hit, left is rotated about -Z: with amount 45, dir is
				// about (-0.71, 0.71, 0), and with animation_count 4 and multiplier 325 the
				// velocity is about (-919, 919, 0).
				dir = Quaternion.AngleAxis (amount, Vector3.back) * Vector3.left;
				Debug.Log ("Direction is " + dir);
				Debug.Log ("animation count is " + animation_count);
				Disk.transform.parent = null;
				Disk.GetComponent<Rigidbody>().velocity = (dir * animation_count * multiplier);
				Debug.Log ("velocity is "+Disk.GetComponent<Rigidbody> ().velocity);
			}
            
        }
    }

    public IEnumerator DiskThrow()
    {
        yield return new WaitForSeconds(1);
        progressBarFrame.SetActive(false);
        DiscThrow = true;
        ThroughEvent();
    }


    public void LateUpdate()
    {
        // AngleSelection is started on every LateUpdate while CanSetAngle holds, so the angle
        // moves one step per frame. In the tutorial it waits until ThrowPause has set
        // angleSelPause.
        if (CanSetAngle)
        {
            if (Tutorial == 0)
            {
                if (angleSelPause)
                {
                    StartCoroutine(AngleSelection());
                    hintText.SetActive(false);
                }
            }
            else if (Tutorial != 0)
            {
                hintText.SetActive(false);
                StartCoroutine(AngleSelection());
            }

        }

    }

    /// <summary>
    /// Only the code before the yield has any effect: each call moves amount 3 degrees toward the
    /// current end. On the call that reaches 90, the second block also runs and pulls the value
    /// back to 87. At the bottom the value reaches 0 and the next call raises it to 3. So the Angle
    /// object's Z rotation ends each frame between 0 and 87.
    /// </summary>
    public IEnumerator AngleSelection()
    {
        if (!angleMoving)
        {
            amount += 3;
            Angle.transform.eulerAngles = new Vector3(0, 0, amount);
            if (amount >= 90)
            {
                angleMoving = true;
            }
        }

        if (angleMoving)
        {
            amount -= 3;
            Angle.transform.eulerAngles = new Vector3(0, 0, amount);
            if (amount <= 0)
            {
                angleMoving = false;
            }
        }

        yield return new WaitForSeconds(0);

    }

    public void SetClickPos(Vector3 click)
    {
        ClickPos = click;
        // Power input in Update stays off until one second after the click position is recorded.
        StartCoroutine(powerSetCorountine());
    }

    public IEnumerator powerSetCorountine()
    {
        yield return new WaitForSeconds(1f);

        if (!CanSetPower)
        {
            CanSetPower = true;
        }
    }

    /// <summary>
    /// Started on every frame the button is held. The count grows by that frame's deltaTime while
    /// at or below maxSpeed, and TurningSpeed grows by 0.1 per frame up to about 8.5 degrees per
    /// frame.
    /// </summary>
    public IEnumerator ThrowPowerSet()
    {
        if (animation_count <= maxSpeed)
        {
            animation_count += Time.deltaTime;
        }

        if (TurningSpeed < 8.5f)
        {
            TurningSpeed += 0.1f;
        }

        if (animation_count <= maxSpeed)
        {
            // The bar divides by maxSpeed + 1 and is only updated while the count is within the
            // cap, so it stays below 1: at maxSpeed 4 a full charge shows 0.8.
            progressBar.fillAmount = (animation_count) / (maxSpeed + 1);
        }

        yield return new WaitForSeconds(0);
    }

    void Update()
    {
        if (Input.GetButton("Fire1") && GameStartCheck && CanSetPower && !throwCheck && !pauseHint)
        {
            if (!ThrowhAuto)
            {
                if (progressBar.fillAmount >= 1.2f)
                {
                    ThrowhAuto = true;
                    diskThrowCalling();
                }
            }

            Debug.Log("Screen touch " + ClickPos.x);
            StartCoroutine(ThrowPowerSet());




        }

        // Before release, a first attempt spins the thrower by TurningSpeed degrees per frame
        // around Y, and a second attempt (DiskInputHandler.SecondTime) turns it only 0.1 per
        // frame. After release on a second attempt it keeps spinning at TurningSpeed until
        // StopHero clears SwingHero.
        if (!throwCheck && !GetComponent<DiskInputHandler>().SecondTime && SwingHero && !pauseHint)
            transform.Rotate(Vector3.up, -TurningSpeed);

        else if (!throwCheck && GetComponent<DiskInputHandler>().SecondTime && SwingHero && !pauseHint)
            transform.Rotate(Vector3.up, -0.1f);

		else if (throwCheck && GetComponent<DiskInputHandler>().SecondTime && SwingHero && !pauseHint)
			transform.Rotate(Vector3.up, -TurningSpeed);

        if (Tutorial == 0)
        {

            // In the tutorial, once fill passes 0.893 of its full maxSpeed / (maxSpeed + 1), power
            // input stops (pauseHint) and the angle hint is shown once.
            if (progressBar.fillAmount > 0.893f * maxSpeed / (maxSpeed + 1) && progressBar.fillAmount < 1f && !pauseThrow)
            {
                // pauseThrow keeps ThrowPause from being started again on later frames.
                pauseThrow = true;
                StartCoroutine(ThrowPause());
            }


            if (pauseHint)
            {
				transform.Rotate(Vector3.up, 0f);
            }
        }

    }

    IEnumerator StopHero()
    {
        yield return new WaitForSeconds(3);
        SwingHero = false;
    }
}
