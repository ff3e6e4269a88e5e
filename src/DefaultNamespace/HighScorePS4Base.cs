/*
 * Drives a high-score panel built from ScoreboardLine rows under ScrollList. GetHighScoreList
 * starts a coroutine that fades the loading overlay out and moves UI selection to the scroll area.
 * OnDisable destroys every row and fades the overlay back in, so each opening starts covered.
 * Times are turned into whole ticks of 1/10000 second.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Serialization;
using UnityEngine.UI;

namespace DefaultNamespace
{
    public class HighScorePS4Base : MonoBehaviour
    {
       
        /// <summary>
        /// Holds every spawned row so ClearList can destroy them; PopulateLists indexes it by loop
        /// counter.
        /// </summary>
        public List<ScoreboardLine> _scoreboardLines = new List<ScoreboardLine>();
      
        public Text _textScore;
        public Text _textScore1;
        public Text _textScore2;
        public Canvas _Canvas;
        public GameObject ScrollList;
        public CanvasGroup _LoadingCanvasGroup;
        public CanvasGroup _loadingScreen;
        public GameObject Selectedscroll;
        private long newscore;
        private uint newBoard;
        public GameObject _scoreboardLinePrefab;
        private uint _temprank;

        public void SetScore(float time)
        {
            // Rounds to four decimals before scaling, e.g. 12.34567 becomes 12.3457 and then
            // 123457; the values are only logged.
            float newTime = (float)System.Math.Round(time, 4);
            long timescore = (long)(newTime * 10000);
            Debug.Log(newTime + "SCORE SECOND");
            Debug.Log(timescore + "SCORE THIRDS");
        }

        public void SetBoard(uint board)
        {
            newBoard = board;
            Debug.Log("BOARD NUMBER" + newBoard);
        }

        public void SetNewTimeScore(float time)
        {
            // Truncates toward zero, e.g. 75.4321 seconds becomes about 754321 ticks.
            newscore = (long)(time * 10000);

          
        }

        private void FadeOutLoadingScreen()
        {
            

        }

        IEnumerator GetHighScore()
        {
            yield return new WaitForSeconds(1);
            // DOTween fades the overlay alpha to 0 over two seconds without blocking.
            _LoadingCanvasGroup.DOFade(0, 2);
            // Clearing the selection first makes selecting Selectedscroll raise its select event
            // even if it was already selected.
            EventSystem.current.SetSelectedGameObject(null);
            EventSystem.current.SetSelectedGameObject(Selectedscroll);
        }




        public void GetHighScoreList()
        {
            // StartCoroutine needs this object to be active.
            StartCoroutine(GetHighScore());
        }

        private void OnEnable()
        {
        }

        private void OnDisable()
        {
            ClearList();
            // Restores full opacity so the overlay covers the panel when it is shown again.
            _LoadingCanvasGroup.DOFade(1, 1);
        }

        private void Start()
        {
        }

        private void AddScoreList()
        {
            var line = Instantiate(_scoreboardLinePrefab);

            var scoreLine = line.GetComponent<ScoreboardLine>();

            _scoreboardLines.Add(scoreLine);
            line.transform.localPosition = new Vector3(0.0f, 0f, -813.0f);
            // Passing false keeps the local position and scale, so the row sits at the given
            // offset within ScrollList.
            line.transform.SetParent(ScrollList.transform, false);
            line.transform.localScale = new Vector3(1.29f, 1.29f, 1.29f);
            line.transform.localPosition = new Vector3(0.0f, 0f, -813.0f);
        }

        public void ClearList()
        {
            foreach (var scoreboard in _scoreboardLines)
            {
                Destroy(scoreboard.gameObject);
            }

            _scoreboardLines.Clear();
            Debug.Log("CLear List");
        }

        void ColorList(int ammount)
        {
            var col = false;
            // Tints every second row, e.g. for 4 rows indexes 1 and 3.
            for (int i = 0; i < ammount; i++)
            {
                if (col)
                {
                    _scoreboardLines[i].SetLOwTrans();
                    col = false;
                }
                else
                {
                    col = true;
                }
            }
        }

        void PopulateLists(int ammount)
        {
            int n = 0;
            bool col = false;
            for (int i = 0; i < ammount; i++)
            {
                var line = Instantiate(_scoreboardLinePrefab);

                
                var scoreLine = line.GetComponent<ScoreboardLine>();

                // The [i] lookup below refers to this new row only when the list started empty.
                _scoreboardLines.Add(scoreLine);
                // Without the false flag the world position is kept, so the next line sets the
                // world position to zero.
                line.transform.SetParent(ScrollList.transform);
                line.transform.position = Vector3.zero;
            
                
                if (col)
                {
                    _scoreboardLines[i].SetLOwTrans();
                    col = false;
                }
                else
                {
                    col = true;
                }
            }

        }



    }
}
