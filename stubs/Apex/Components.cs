// Stand-in for the Apex Utility AI package: the context provider and the component that runs AIs (Apex.AI.Components).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Apex.AI.Components
{
    public interface IContextProvider
    {
        IAIContext GetContext(Guid aiId);
    }

    public class UtilityAIComponent : MonoBehaviour
    {
        private class Client
        {
            public UtilityAI ai;
            public float interval;
            public float nextTime = float.MinValue;
        }

        private readonly List<Client> _clients = new List<Client>();

        public bool isPaused { get; private set; }

        public IEnumerable<UtilityAI> ais
        {
            get { foreach (var c in _clients) yield return c.ai; }
        }

        // Runs the AI on the next Update and then every interval seconds of scaled time.
        public void AddAI(UtilityAI ai, float interval)
        {
            _clients.Add(new Client { ai = ai, interval = interval });
        }

        public void Pause() => isPaused = true;

        private void Update()
        {
            if (isPaused) return;
            for (int i = 0; i < _clients.Count; i++)
            {
                var c = _clients[i];
                if (Time.time < c.nextTime) continue;
                c.nextTime = Time.time + c.interval;
                var provider = GetComponent<IContextProvider>();
                if (provider == null) continue;
                var context = provider.GetContext(c.ai.id);
                if (context != null) c.ai.Execute(context);
                if (isPaused) return;
            }
        }
    }
}
