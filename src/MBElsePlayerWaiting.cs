/*
 * Brings the other players in the registry into the waiting room and ticks them every frame. A
 * player with no transform yet but with an avatar builder is reset and its baby info requested. A
 * coroutine then waits for the builder's items and enters the world at BaseOffset. Players with a
 * spine transform get UpdateTick, as does their baby. On destroy, each non-host player gets
 * GetRight.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using Gameplay;
using DanceGame;

internal class MBElsePlayerWaiting : MonoBehaviour
{
    void Start()
    {

    }

    void LateUpdate()
    {
        // Skipped while no camera exists.
        if (Camera.allCameras == null || Camera.allCameras.Length == 0)
        {
            return;
        }

        // Only ElsePlayerController entries are handled; other Player kinds in the registry are
        // passed over.
        foreach (Player t in ItemRegistry.GetInstance())
        {
            ElsePlayerController player = t as ElsePlayerController;
            if (null != player)
            {
                if (!player.HasTransform())
                {
                    if (player.ActiveController() != null)
                    {
                        Game.StartCoroutine(CoShowElsePlayer(player));
                        player.ResetPlayer(true);
                        BabyController baby = player.RigLink();
                        if (baby != null)
                        {
                            RequestSender.SendBabyGet(baby.BabyId(), ((EntityBase)baby).GetId(), BabyRequestType.b);
                        }
                    }
                }
                else
                {
                    if (player.SpineTransform())
                    {
                        // Real time since startup is used, so the tick does not follow
                        // Time.timeScale.
                        float frameTime = Time.realtimeSinceStartup;
                        player.UpdateTick(frameTime);
                        BabyController baby = t.RigLink();
                        if (baby != null)
                        {
                            baby.ToAngleByte(frameTime);
                        }
                    }
                }
            }
        }
    }

    IEnumerator CoShowElsePlayer(ElsePlayerController player)
    {
        AvatarBuilder builder = player.ActiveController();
        // Polls once per frame until all equipment items are ready.
        while (!builder.AreItemsReady())
        {
            yield return null;
        }
        player.EnterWorld(player.BaseOffset(), player.GetCurrentPosition(), Metadata.WorldType.WaitRoom);
        player.AddFootShadow();
        player.SetWaiting(true);
    }

    void OnDestroy()
    {
        foreach (Player t in ItemRegistry.GetInstance())
        {
            // Whether is host
            if (t == Gameplay.LocalPlayer.GetInstance())
            {
                continue;
            }
            t.GetRight();
        }
    }
}
