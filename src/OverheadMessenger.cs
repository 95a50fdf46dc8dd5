/*
 * Shows short floating text labels above this object's screen position. CreateMessage queues a
 * message with a random drift target and, where it can, pushes its start time back so that starts
 * are at least 0.2 seconds apart. Update ages each started message and eases it toward its target.
 * Each frame it hands a centered 500 by 100 label to GUIManager, and it removes messages once
 * their duration runs out.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class OverheadMessenger : MonoBehaviour
{
    private class OverheadMessage
    {
        public string Message;
        public float MaxDuration;
        public float Duration;
        public Color MessageColor;
        public float StartTime;
        public Vector2 EndPosition;
        public Vector2 CurPosition;
    }

    private const float DEFAULT_HEIGHT = 15.0f;
    private const float DEFAULT_DURATION = 3.0f;
    private const float DEFAULT_Y_OFFSET = -30.0f;
    private const float RECT_WIDTH = 500.0f;
    private const float RECT_HEIGHT = 100.0f;
    private const int MAX_BUFFER_SIZE = 10;
    private const float OVERLAP_DELAY = 0.2f;
    public GUISkin m_mySkin;
    private List<OverheadMessage> m_messages;
    private Camera m_uiCamera;

    private void Awake()
    {
        m_messages = new List<OverheadMessage>();

        // Requires a root GameObject named UICamera that has a Camera.
        m_uiCamera = GameObject.Find("/UICamera").GetComponent<Camera>();
    }

    public void CreateMessage(string message, Color messageColor)
    {
        CreateMessage(message, messageColor, DEFAULT_DURATION, DEFAULT_HEIGHT);
    }

    public void CreateMessage(string message, Color messageColor, float duration, float height)
    {
        OverheadMessage newMessage = new OverheadMessage();
        newMessage.Message = message;
        newMessage.MessageColor = messageColor;
        newMessage.MaxDuration = duration;
        newMessage.Duration = duration;
        newMessage.StartTime = Time.time;
        // x is in [-0.25, 0.25] and y in [-1, 0], normalized and scaled to height, so the label
        // drifts upward in GUI space. For example, x = 0 and y = -1 with height 15 give (0, -15).
        newMessage.EndPosition = new Vector2((UnityEngine.Random.value - 0.5f) / 2.0f, -UnityEngine.Random.value).normalized * height;
        newMessage.CurPosition = new Vector2(0.0f, 0.0f);

        // The overlap pass runs only while fewer than 10 messages are stored, with at most 10
        // tries. The last try can still leave a clash.
        if (m_messages.Count < MAX_BUFFER_SIZE)
        {
            for (int i = 0; i < MAX_BUFFER_SIZE; i++)
            {
                if (FixOverlap(ref newMessage))
                {
                    break;
                }
            }
        }

        m_messages.Add(newMessage);
    }

    private bool FixOverlap(ref OverheadMessage message)
    {
        // Fix overlaps by overwriting the start time.
        foreach (var curMessage in m_messages)
        {
            // For example, an existing message starts at 1.0 and a new one at 1.1. The new one
            // moves to 1.2, and the caller checks it again against the whole list.
            if (Mathf.Abs(message.StartTime - curMessage.StartTime) < OVERLAP_DELAY)
            {
                message.StartTime = curMessage.StartTime + OVERLAP_DELAY;
                return false;
            }
        }

        return true;
    }

    private void Update()
    {
        List<OverheadMessage> expiredMessages = new List<OverheadMessage>();
        foreach (var curMessage in m_messages)
        {
            if (Time.time <= curMessage.StartTime)
            {
            }
            else
            {
                curMessage.Duration -= Time.deltaTime;
                // An expiring message is still drawn this frame. It is removed after the loop,
                // since the list cannot change while it is being enumerated.
                if (curMessage.Duration <= 0)
                {
                    expiredMessages.Add(curMessage);
                }

                // Update position and rotation
                curMessage.CurPosition = Vector2.Lerp(curMessage.CurPosition, curMessage.EndPosition, 0.1f);
                // The offset adds a fixed 30-unit lift to the drift. The Lerp above covers 10% of
                // the remaining gap per frame, so drift speed depends on frame rate.
                Vector3 offset = new Vector3(curMessage.CurPosition.x, DEFAULT_Y_OFFSET + curMessage.CurPosition.y, 0.0f);

                Vector3 screenPos = m_uiCamera.WorldToScreenPoint(transform.position);
                screenPos.y = Screen.height - screenPos.y; // change to the coord system that the GUI drawing expects
                screenPos += offset;

                GUIManager.GUICallSettings callSetting = new GUIManager.GUICallSettings();
                callSetting.color = curMessage.MessageColor;
                callSetting.position = new Vector2(screenPos.x - RECT_WIDTH / 2.0f, screenPos.y - RECT_HEIGHT / 2.0f);
                callSetting.size = new Vector2(RECT_WIDTH, RECT_HEIGHT);
                callSetting.data = curMessage.Message;
                callSetting.skin = m_mySkin;
                callSetting.type = GUIManager.EGuiType.eLabel;
                GUIManager.Instance.AddCallSettings(callSetting);
            }
        }

        foreach (var message in expiredMessages)
        {
            m_messages.Remove(message);
        }
    }
}
