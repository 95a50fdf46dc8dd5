/*
 * Fills the end-of-game screen with the score visualization, a win or lose title, and a graph of
 * the score per turn. The graph gets one red line. It is parented to this object at half size on
 * the UI layer and placed at _graphPosition.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameEndScreen : MonoBehaviour
{
    public ScoreVisualization _scoreVisualization;
    public TextMesh _title;
    public GameObject _graphPosition;
    public string _winText = "You win!";
    public string _loseText = "You died...";

    public void Init(ScoreSystem scoreSystem, bool didWin)
    {
        _scoreVisualization.Init(scoreSystem);
        SetupTitle(didWin);

        GraphSetup graph = GraphFactory.CreateGraph();
        List<GraphPoint> points = new List<GraphPoint>();

        List<int> scores = scoreSystem.ScorePerTurn;
        for (int i = 0; i < scores.Count; ++i)
        {
            // Index 0 is turn 1, so three scores give points at x = 1, 2 and 3.
            points.Add(new GraphPoint(i + 1, scores[i]));
        }
        graph.AddLine(points, new Color(1, 0, 0, 1));

        graph.FinishedAddingLines("Score");
        graph.transform.parent = gameObject.transform;
        graph.transform.localScale = new Vector3(0.5f, 0.5f, 1);
        graph.transform.position = _graphPosition.transform.position;
        graph.gameObject.layer = LayerMask.NameToLayer("UI");
    }

    private void SetupTitle(bool didWin)
    {
        if (didWin)
        {
            _title.text = _winText;
        }
        else
        {
            _title.text = _loseText;
        }
    }
}
