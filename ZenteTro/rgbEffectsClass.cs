/*
 * Holds one instance of every concrete effect class found by reflection and switches between them
 * by lowercase name; all of them draw into one shared EffectBufferClass. The static constructor
 * builds the name-to-type table once. Each instance creates its own effect objects, hands them the
 * buffer and starts "none". StartEffect picks the current effect and sets its tick range on the
 * buffer, Render sets the buffer's tick and draws the current effect, and the Parms methods save
 * or restore name, palette and parameters as one colon-separated string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

using FenbeVio;

namespace ZenteTro
{
    public class rgbEffectsClass : IDisposable
    {
        /// <summary>
        /// Shared by all instances. Each key is the class name with every "Effect" removed,
        /// lowercased: ColorWashEffect becomes "colorwash".
        /// </summary>
        private static readonly Dictionary<string, Type> effectTypes;

        private readonly Dictionary<string, EffectBaseClass> effects = new Dictionary<string, EffectBaseClass>();

        public rgbEffectsClass()
        {
            InitEffects(null);
        }

        public rgbEffectsClass(EffectBufferClass newBuffer)
        {
            InitEffects(newBuffer);
        }

        static rgbEffectsClass()
        {
            effectTypes = new Dictionary<string, Type>();

            // Only non-abstract subclasses in EffectBaseClass's own assembly qualify. Two classes
            // that yield the same name make Add throw, which fails the type initializer.
            IEnumerable<Type> types = Assembly.GetAssembly(typeof(EffectBaseClass)).GetTypes()
                .Where(type => !type.IsAbstract && type.IsSubclassOf(typeof(EffectBaseClass)));

            foreach (Type type in types)
            {
                string effectName = type.Name.Replace("Effect", "").ToLower();
                effectTypes.Add(effectName, type);
            }
        }

        private void InitEffects(EffectBufferClass newBuffer)
        {
            foreach (var typePair in effectTypes)
            {
                // Activator.CreateInstance needs a public parameterless constructor on each effect
                // class.
                effects.Add(typePair.Key, (EffectBaseClass)Activator.CreateInstance(typePair.Value));
            }

            // The buffer must be set before StartEffect, which calls m_buffer.StartEffect. A
            // "none" key must exist, or the fallback lookup throws.
            this.buffer = newBuffer;                                //set the buffer and propagate it                
            this.StartEffect("none", 0, 0);      //we should always have an effect object, 'None' is no-op
        }

        public static string[] GetEffectNames()
        {
            return effectTypes.Keys.ToArray();
        }

        public EffectBaseClass CurrentEffectObj { get; private set; }
        public string CurrentEffectName { get; private set; }

        public void StartEffect(string newEffectName, long startTick, long endTick)
        {

            // Compared using the requested name before it changes. Keys are case-sensitive, so
            // "Bars" falls back to "none" while effectChanged still compares "Bars".
            bool effectChanged = this.CurrentEffectName != newEffectName;

            EffectBaseClass e;
            if (effects.TryGetValue(newEffectName, out e))
            {
                this.CurrentEffectName = newEffectName;
                this.CurrentEffectObj = e;
            }
            else
            {
                //if the effect doesn't exist, then use "none"
                this.CurrentEffectName = "none";
                this.CurrentEffectObj = effects[this.CurrentEffectName];
            }

            //if our new effect is not the same as before, it needs to be reset so it starts fresh
            //if the effect is being re-started (from the beginning) then assume the effect wants to be reset
            //otherwise we just continue the effect where it left off
            CurrentEffectObj.ResetState(effectChanged);
            // The tick range lives on the shared buffer, so it applies to whichever effect is
            // current.
            m_buffer.StartEffect(startTick, endTick);
        }

        public bool IsNone()
        {
            return this.CurrentEffectName == "none";
        }

        public event EventHandler BufferChanged;
        protected virtual void OnBufferChanged(EventArgs e)
        {
            var tmp = BufferChanged;
            if (tmp != null)
            {
                tmp(this, e);
            }
        }

        private EffectBufferClass m_buffer;
        public EffectBufferClass buffer
        {
            get { return m_buffer; }
            // Null becomes a blank 1x1 buffer, so m_buffer is never null after construction. Every
            // effect gets the same buffer, then BufferChanged is raised. Dispose later disposes
            // whichever buffer is held here, including one the caller passed in.
            set
            {
                //create blank buffer if null buffer is passed
                m_buffer = value ?? new EffectBufferClass(1, 1);

                //need to use current buffer pointer in effect objects
                foreach (EffectBaseClass effect in effects.Values)
                {
                    effect.buffer = this.m_buffer;
                }

                OnBufferChanged(EventArgs.Empty);
            }
        }

        /// <summary>
        /// absoluteTick is the current ms when rendering
        /// m_buffer.StartTick and m_buffer.EndTick represent the range when the effect is "running".
        /// effects can choose to update or refresh based on value of absoluteTick, like a movie
        /// </summary>
        public void Render(long absoluteTick)
        {
            if (m_buffer == null) return;
            // The tick is stored on the buffer before Render runs.
            m_buffer.AbsoluteTick = absoluteTick;
            this.CurrentEffectObj.Render();
        }

        #region Effect Parms

        public string Parms2String(string effectName, string effectParms)
        {
            // The format is name:palette:parms. String2Parms splits on ':' and needs exactly three
            // parts, so neither the palette nor the parms text may contain ':'.
            return effectName + ":" + m_buffer.Palette2String() + ":" + effectParms;
        }

        public string Parms2String()
        {
            return this.Parms2String(this.CurrentEffectName, this.CurrentEffectObj.Parms2String());
        }

        public void String2Parms(string parmString, long startTick, long endTick)
        {
            //each of the three sections is delimited by :
            string[] sections = parmString.Split(':');
            if (sections.Length == 3)
            {
                // The effect is started first so the palette and parms reach the effect just
                // selected; an unknown name sends them to "none".
                this.StartEffect(sections[0], startTick, endTick);
                m_buffer.String2Palette(sections[1]);
                this.CurrentEffectObj.String2Parms(sections[2]);
            }
            else
            {
                throw new System.Exception("Invalid paramater string");
            }
        }

        /// <summary>
        /// Reset params of the current effect
        /// </summary>
        public void ResetParms()
        {
            this.CurrentEffectObj.ResetParms();
        }

        public void Restart()
        {
            // Forces a fresh state even for the same effect and rewinds the tick to 0; the tick
            // range set by StartEffect is left as it is.
            CurrentEffectObj.ResetState(true);
            if (buffer != null)
            {
                buffer.AbsoluteTick = 0;
            }
        }

        public void LoadXlights3Parms(string effectName, Dictionary<string, string> dicParms)
        {
            System.Drawing.Color firstColor = System.Drawing.Color.White;
            // Reads BUTTON_Palette1..6 and CHECKBOX_Palette1..6, and a missing key throws
            // KeyNotFoundException. All six colours are added with their enabled flag; firstColor
            // ends as the last enabled colour, or White if none is enabled.
            for (int i = 1; i <= 6; ++i)
            {
                System.Drawing.Color c = System.Drawing.ColorTranslator.FromHtml(dicParms["BUTTON_Palette" + i]);
                bool e = (dicParms["CHECKBOX_Palette" + i] != "0");
                m_buffer.AddPaletteEntry(c, c, e);
                if (e) firstColor = c;
            }

            switch (effectName)
            {
                case "None":
                case "Off":
                    StartEffect("none", 0, 0);
                    break;
                case "Bars":
                    StartEffect("bars", 0, 0);
                    break;
                case "Butterfly":
                    StartEffect("butterfly", 0, 0);
                    break;
                case "Color Wash":
                    // A colour wash starts "none" when the buffer reports one colour and the last
                    // enabled colour is black.
                    if (m_buffer.ColorCount == 1 && firstColor.R == 0 && firstColor.G == 0 && firstColor.B == 0)
                        StartEffect("none", 0, 0);
                    else
                        StartEffect("colorwash", 0, 0);
                    break;
                case "Curtain":
                    StartEffect("curtain", 0, 0);
                    break;
                case "Fire":
                    StartEffect("fire", 0, 0);
                    break;
                case "Fireworks":
                    StartEffect("fireworks", 0, 0);
                    break;
                case "Garlands":
                    StartEffect("garland", 0, 0);
                    break;
                case "Meteors":
                    StartEffect("meteors", 0, 0);
                    break;
                case "Pictures":
                    StartEffect("picture", 0, 0);
                    break;
                case "Pinwheel":
                    StartEffect("pinwheel", 0, 0);
                    break;
                case "Text":
                    // Only Text reads CHOICE_Text_Count1; "seconds" selects countdown.
                    if (dicParms["CHOICE_Text_Count1"] == "seconds")
                        StartEffect("countdown", 0, 0);
                    else
                        StartEffect("text", 0, 0);
                    break;
                case "Snowflakes":
                case "Snowstorm":
                    StartEffect("snowflakes", 0, 0);
                    break;
                case "Spirals":
                    StartEffect("spirals", 0, 0);
                    break;
                // Any other xLights effect name falls back to colorwash.
                default:
                    StartEffect("colorwash", 0, 0);
                    break;
            }

            // Parameters are reset before the import, so it starts from reset values and not from
            // the previous settings.
            CurrentEffectObj.ResetParms();
            CurrentEffectObj.ImportParms("xLights3", dicParms);
        }

        #endregion

        public void Dispose()
        {
            // Disposes every effect object, then the current buffer, which may be one the caller
            // supplied.
            foreach (EffectBaseClass effect in effects.Values)
            {
                effect.Dispose();
            }
            effects.Clear();
            m_buffer.Dispose();
        }
    }
}
