// Stand-in for UnityEngine.Animator (Mecanim): runs a state machine read from JSON, with parameters, transitions, state lengths and clip events.
//
// The host fills `controller` with JsonUtility.FromJsonOverwrite(json, animator). Format (missing fields take the defaults shown):
// { "controller": {
//   "parameters": [ { "name": "Attack", "type": "Trigger" | "Bool" | "Int" | "Float", "default": 0 } ],
//   "layers": [ {
//     "name": "Base Layer", "weight": 1 (layer 0 is always 1 until SetLayerWeight), "entry": "Idle" (empty = the first state),
//     "states": [ { "name": "Attack", "tag": "Attack", "length": 1 (seconds), "speed": 1,
//                   "next": "Idle" (entered when the state ends; empty = stay, or start over when "loop" is true), "loop": false,
//                   "events": [ { "time": 0.3 (seconds), "function": "OnHitAttack", "intArg": 0, "floatArg": 0, "stringArg": "" } ] } ],
//     "transitions": [ { "from": "Idle" | "Any", "to": "Attack", "canTransitionToSelf": false (Any only),
//                        "exitTime": 0 (> 0: only once "from" has played that fraction of its length),
//                        "conditions": [ { "param": "Attack", "mode": "If" | "IfNot" | "Equals" | "NotEqual" | "Greater" | "Less", "threshold": 0 } ] } ] } ] } }
// Each frame, for each layer: the first transition whose conditions all hold (Any first, then from the current state) is taken
// at once (no blending) and the triggers it tests are reset; then time advances by deltaTime * speed * state speed, and the events
// whose time was passed call the method named `function` (no argument, or one int, float or string) on the object's MonoBehaviours,
// on layers whose weight is above 0. Leaving the object (inactive or disabled) resets the animator, as Unity does.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [Serializable] public class AnimatorControllerData { public AnimatorParameterData[] parameters = new AnimatorParameterData[0]; public AnimatorLayerData[] layers = new AnimatorLayerData[0]; }
    [Serializable] public class AnimatorParameterData { public string name; public string type = "Trigger"; public float @default; }
    [Serializable] public class AnimatorLayerData { public string name; public float weight; public string entry; public AnimatorStateData[] states = new AnimatorStateData[0]; public AnimatorTransitionData[] transitions = new AnimatorTransitionData[0]; }
    [Serializable] public class AnimatorStateData { public string name; public string tag; public float length = 1f; public float speed = 1f; public string next; public bool loop; public AnimatorEventData[] events = new AnimatorEventData[0]; }
    [Serializable] public class AnimatorEventData { public float time; public string function; public int intArg; public float floatArg; public string stringArg = ""; }
    [Serializable] public class AnimatorTransitionData { public string from; public string to; public bool canTransitionToSelf; public float exitTime; public AnimatorConditionData[] conditions = new AnimatorConditionData[0]; }
    [Serializable] public class AnimatorConditionData { public string param; public string mode = "If"; public float threshold; }

    public struct AnimatorStateInfo
    {
        readonly string layer, name, tag;

        internal AnimatorStateInfo(string layer, AnimatorStateData state)
        {
            this.layer = layer;
            name = state?.name;
            tag = state?.tag;
        }

        internal static float Len(AnimatorStateData s) => s.length > 0 ? s.length : 1f;

        /// <summary>The state's name, or "Layer.State".</summary>
        public bool IsName(string name) => this.name != null && (name == this.name || name == layer + "." + this.name);
        public bool IsTag(string tag) => this.tag != null && tag == this.tag;
    }

    public class Animator : Behaviour
    {
        public AnimatorControllerData controller;
        public float speed = 1f;

        class Layer { public AnimatorLayerData data; public AnimatorStateData state; public float time, weight; public bool ended; }

        AnimatorControllerData built;
        Dictionary<string, AnimatorParameterData> types;
        Dictionary<string, float> values;
        Layer[] layers;

        static readonly List<Animator> all = new List<Animator>();
        static bool hooked;

        internal override void OnEngineAttach()
        {
            built = null;
            all.Add(this);
            if (hooked) return;
            hooked = true;
            StubEngine.AfterUpdate += dt =>
            {
                foreach (var a in all.ToList())
                {
                    if (a.destroyed) continue;
                    if (a.enabledValue && a.go.activeInHierarchy) a.Tick(dt);
                    else a.built = null;
                }
            };
        }

        internal override void OnEngineDetach() => all.Remove(this);

        /// <summary>Builds the runtime (parameters at their defaults, layers in their entry states) when the controller is new.</summary>
        bool Ready()
        {
            if (controller == null || controller.layers == null) return false;
            if (built == controller) return true;
            built = controller;
            types = new Dictionary<string, AnimatorParameterData>();
            values = new Dictionary<string, float>();
            foreach (var p in controller.parameters ?? new AnimatorParameterData[0])
            {
                types[p.name] = p;
                values[p.name] = p.type == "Trigger" ? 0 : p.@default;
            }
            layers = controller.layers.Select((l, i) => new Layer { data = l, weight = i == 0 ? 1 : l.weight }).ToArray();
            foreach (var l in layers) Enter(l, string.IsNullOrEmpty(l.data.entry) ? l.data.states.FirstOrDefault()?.name : l.data.entry);
            return true;
        }

        static void Enter(Layer l, string state)
        {
            var s = l.data.states.FirstOrDefault(x => x.name == state);
            if (s == null) { Debug.LogError($"Animator has no state '{state}' in layer '{l.data.name}'"); return; }
            l.state = s;
            l.time = 0;
            l.ended = false;
        }

        void Set(string name, float value)
        {
            if (Ready() && values.ContainsKey(name)) values[name] = value;
        }

        public void SetTrigger(string name) => Set(name, 1);
        public void ResetTrigger(string name) => Set(name, 0);
        public void SetBool(string name, bool value) => Set(name, value ? 1 : 0);
        public void SetInteger(string name, int value) => Set(name, value);
        public void SetFloat(string name, float value) => Set(name, value);

        public void SetLayerWeight(int layerIndex, float weight) { if (Ready() && layerIndex < layers.Length) layers[layerIndex].weight = weight; }
        public float GetLayerWeight(int layerIndex) => Ready() && layerIndex < layers.Length ? layers[layerIndex].weight : 0;

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
            => Ready() && layerIndex < layers.Length ? new AnimatorStateInfo(layers[layerIndex].data.name, layers[layerIndex].state) : default;

        /// <summary>Jumps to the state on the first layer that has it; a state that is already playing goes on.</summary>
        public void Play(string stateName)
        {
            if (!Ready()) return;
            var l = layers.FirstOrDefault(x => x.data.states.Any(s => s.name == stateName));
            if (l == null) Debug.LogWarning($"Animator.Play: state '{stateName}' could not be found");
            else if (l.state?.name != stateName) Enter(l, stateName);
        }

        bool Holds(AnimatorConditionData c)
        {
            float v = values.TryGetValue(c.param ?? "", out var x) ? x : 0;
            switch (c.mode)
            {
                case "If": return v != 0;
                case "IfNot": return v == 0;
                case "Equals": return v == c.threshold;
                case "NotEqual": return v != c.threshold;
                case "Greater": return v > c.threshold;
                case "Less": return v < c.threshold;
                default: return false;
            }
        }

        void Tick(float dt)
        {
            if (!Ready()) return;
            var used = new HashSet<string>();
            foreach (var l in layers)
            {
                if (l.state == null) continue;
                var t = l.data.transitions.Where(x => x.from == "Any" && (x.to != l.state.name || x.canTransitionToSelf))
                    .Concat(l.data.transitions.Where(x => x.from == l.state.name))
                    .FirstOrDefault(x => (x.exitTime <= 0 || l.time / AnimatorStateInfo.Len(l.state) >= x.exitTime)
                                         && x.conditions.All(Holds));
                if (t == null) continue;
                foreach (var c in t.conditions)
                    if (types.TryGetValue(c.param ?? "", out var p) && p.type == "Trigger") used.Add(c.param);
                Enter(l, t.to);
            }
            foreach (var p in used) values[p] = 0;
            foreach (var l in layers)
            {
                if (!Ready()) return;
                if (l.state != null) Advance(l, dt * speed * l.state.speed);
            }
        }

        /// <summary>Moves the layer's time on, firing the events passed; at the end of the state goes to `next`, or starts over when it loops.</summary>
        void Advance(Layer l, float step)
        {
            if (step <= 0) return;
            var s = l.state;
            float len = AnimatorStateInfo.Len(s), from = l.time, to = from + step;
            l.time = to;
            if (s.loop && string.IsNullOrEmpty(s.next))
            {
                for (float start = (float)Math.Floor(from / len) * len; start < to && l.state == s; start += len)
                    Fire(l, s, Math.Max(from - start, 0), Math.Min(to - start, len), false);
                return;
            }
            if (l.ended) return;
            if (to < len) { Fire(l, s, from, to, false); return; }
            Fire(l, s, from, len, true);
            if (l.state != s) return;
            l.ended = true;
            if (!string.IsNullOrEmpty(s.next)) Enter(l, s.next);
        }

        /// <summary>The events with from &lt;= time &lt; to (&lt;= to at the end of the state) call their method.</summary>
        void Fire(Layer l, AnimatorStateData s, float from, float to, bool end)
        {
            if (l.weight <= 0 || s.events == null) return;
            foreach (var e in s.events)
            {
                if (e.time < from || e.time > to || e.time == to && !end || string.IsNullOrEmpty(e.function)) continue;
                bool any = false;
                foreach (var mb in go.components.OfType<MonoBehaviour>().ToList())
                    if (!mb.destroyed)
                        any |= Messages.Send(mb, e.function, e.intArg) || Messages.Send(mb, e.function, e.floatArg)
                               || Messages.Send(mb, e.function, e.stringArg ?? "");
                if (!any) Debug.LogError($"'{name}' AnimationEvent '{e.function}' on state '{s.name}' has no receiver!");
                if (destroyed || !go.activeInHierarchy || l.state != s || built != controller) return;
            }
        }
    }
}
