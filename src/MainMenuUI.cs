/*
 * Drives the menu camera and audio. Each menu button starts MoveToLocation, which eases the camera
 * toward a position while turning it toward a look target. That move sets ReachedTarget false, so
 * Update shows panelBlocker until the move ends. PlayGame moves to the game view and starts
 * ambience, and one second later it enables CameraMovement and re-centres its clamps. Returning to
 * the main menu resets and disables CameraMovement before the move starts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MainMenuUI : MonoBehaviour
{
    FMOD.Studio.EventInstance musicInstance;
    FMOD.Studio.EventInstance ambienceInstance;
    public Transform[] canvasCameraPositions;
    public Transform[] gameCameraPositions;
    public Transform[] canvasesLook;
    public Transform[] gameLook;
    [FMODUnity.EventRef]
    private string music = "{a7c731a5-7276-48d8-9bdd-979ea09729f3}";
    [FMODUnity.EventRef]
    private string ambience = "{74b7b20c-4517-4a8a-b4c7-b8e1139a1441}";
    public float cameraSpeed;

    public GameObject mainCamera;
    public GameObject wantedPoster;
    public GameObject panelBlocker;

    public bool ReachedTarget = true;

    public void Start()
    {
        wantedPoster.SetActive(false);
        panelBlocker.SetActive(false);

        musicInstance = FMODUnity.RuntimeManager.CreateInstance(music);
        musicInstance.set3DAttributes(FMODUnity.RuntimeUtils.To3DAttributes(gameObject));
        musicInstance.start();
    }

    public void Update()
    {
        // Using Time.time as the angle spins the skybox steadily, one degree per second.
        RenderSettings.skybox.SetFloat("_Rotation", Time.time);

        if (!ReachedTarget)
        {
            panelBlocker.SetActive(true);
        }
        else
        {
            panelBlocker.SetActive(false);
        }
        
    }

    public void PlayGame()
    {
        wantedPoster.SetActive(true);
        // delta is the frame time captured once at call time, so every step of this move uses that
        // same value.
        StartCoroutine(MoveToLocation(gameCameraPositions[0], gameLook[0], Time.deltaTime));
        StartCoroutine(ClampUpdate());

        ambienceInstance = FMODUnity.RuntimeManager.CreateInstance(ambience);
        ambienceInstance.set3DAttributes(FMODUnity.RuntimeUtils.To3DAttributes(gameObject));
        ambienceInstance.start();
    }

    public void ExitGame()
    {
        Application.Quit();
    }

    public void MainMenuPosition()
    {
        wantedPoster.SetActive(false);
        mainCamera.GetComponent<CameraMovement>().ResetValues();
        mainCamera.GetComponent<CameraMovement>().enabled = false;
        StartCoroutine(MoveToLocation(canvasCameraPositions[0], canvasesLook[0], Time.deltaTime));

    }

    public void JobMenuPosition()
    {
        StartCoroutine(MoveToLocation(canvasCameraPositions[1], canvasesLook[1], Time.deltaTime));
    }

    /// <summary>
    /// The shop and credits views reuse the job menu camera position and differ only in their look
    /// target.
    /// </summary>
    public void ShopMenuPosition()
    {
        StartCoroutine(MoveToLocation(canvasCameraPositions[1], canvasesLook[2], Time.deltaTime));
    }

    public void CreditMenuPosition()
    {
        StartCoroutine(MoveToLocation(canvasCameraPositions[1], canvasesLook[3], Time.deltaTime));
    }

    public void StopPlayingAmbience()
    {
        // Release lets FMOD free the instance once it stops; the event is not stopped here.
        ambienceInstance.release();
    }

    public void CompleteGame()
    {
        StartCoroutine(FinishPause());
    }

    /// <summary>
    /// Hides the poster and resets CameraMovement, then waits two seconds before moving the camera
    /// back to the main menu view.
    /// </summary>
    private IEnumerator FinishPause()
    {
        wantedPoster.SetActive(false);
        mainCamera.GetComponent<CameraMovement>().ResetValues();
        mainCamera.GetComponent<CameraMovement>().enabled = false;
        yield return new WaitForSeconds(2);
        StartCoroutine(MoveToLocation(canvasCameraPositions[0], canvasesLook[0], Time.deltaTime));
    }

    /// <summary>
    /// Loops until the summed delta reaches 1, so the move lasts about 1/delta frames; at a 60 fps
    /// frame time of about 0.0167, that is roughly 60 frames. Each frame closes a cameraSpeed *
    /// delta fraction of the remaining gap, so the camera eases in and may stop short of the
    /// target.
    /// </summary>
    private IEnumerator MoveToLocation(Transform target, Transform lookTarget, float delta)
    {
        float timeTaken = 0.0f;

        ReachedTarget = false;

        while (timeTaken < 1)
        {

            timeTaken += delta;

            mainCamera.transform.position = Vector3.Lerp(mainCamera.transform.position, target.position, cameraSpeed * delta);

            Quaternion lookRotation = Quaternion.LookRotation(lookTarget.position - mainCamera.transform.position);
            mainCamera.transform.rotation = Quaternion.Slerp(mainCamera.transform.rotation, lookRotation, cameraSpeed * delta);
            yield return null; // wait until the next frame

        }

        ReachedTarget = true;
    }

    /// <summary>
    /// The one-second wait lets the camera move mostly finish, because UpdateCameraClamps centres
    /// the clamp window on whatever yaw the camera has at that moment.
    /// </summary>
    private IEnumerator ClampUpdate()
    {
        yield return new WaitForSeconds(1f);
        mainCamera.GetComponent<CameraMovement>().enabled = true;
        mainCamera.GetComponent<CameraMovement>().UpdateCameraClamps();
    }
}
