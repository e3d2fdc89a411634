// Stand-in for FairyGUI's display objects (GObject and its kinds). Nothing is drawn: a view is a
// tree of named objects built from the plain XML views under Resources/UI/.
using System;
using System.Collections.Generic;
using FairyGUI.Utils;
using UnityEngine;

namespace FairyGUI
{
    public delegate void ListItemRenderer(int index, GObject item);

    public class GObject
    {
        public string name = "";
        public GComponent parent { get; internal set; }
        public bool visible = true;
        public Vector3 position;
        public Vector2 scale = Vector2.one;
        public float width, height;
        public EventListener onClick { get; } = new EventListener();

        /// <summary>"ui://Package/Item" of an object made from a package item.</summary>
        public string resourceURL { get; internal set; }

        /// <summary>
        /// Any object here keeps whatever is set. FairyGUI's base GObject returns null for text and
        /// icon and drops set values, so only kinds such as buttons and text fields hold them.
        /// </summary>
        public virtual string text { get; set; }
        public virtual string icon { get; set; }

        public GComponent asCom => this as GComponent;
        public GButton asButton => this as GButton;
        public GTextField asTextField => this as GTextField;
        public GList asList => this as GList;
        public GLoader asLoader => this as GLoader;
        public GGraph asGraph => this as GGraph;

        public void MakeFullScreen()
        {
            width = GRoot.inst.width;
            height = GRoot.inst.height;
        }

        public GTweener TweenScale(Vector2 endValue, float duration)
        {
            Vector2 from = scale;
            return new GTweener(duration, k => scale = new Vector2(from.x + (endValue.x - from.x) * k, from.y + (endValue.y - from.y) * k));
        }

        public virtual void Dispose()
        {
            parent?.RemoveChild(this);
        }
    }

    public class GComponent : GObject
    {
        readonly List<GObject> children = new List<GObject>();
        readonly List<Controller> controllers = new List<Controller>();
        readonly List<Transition> transitions = new List<Transition>();
        internal UIPackage package;

        public int numChildren => children.Count;
        public GObject GetChildAt(int index) => children[index];
        public GObject GetChild(string childName) => children.Find(c => c.name == childName);
        public List<Controller> Controllers => controllers;
        public Controller GetController(string controllerName) => controllers.Find(c => c.name == controllerName);
        public Transition GetTransition(string transitionName) => transitions.Find(t => t.name == transitionName);

        /// <summary>Adds the child on top; a child already here moves to the top.</summary>
        public GObject AddChild(GObject child)
        {
            child.parent?.children.Remove(child);
            children.Add(child);
            child.parent = this;
            return child;
        }

        public void RemoveChild(GObject child)
        {
            children.Remove(child);
            child.parent = null;
        }

        /// <summary>Builds the controllers, transitions and children that the XML names.</summary>
        public virtual void ConstructFromXML(XML cxml)
        {
            foreach (XML e in cxml.Elements())
            {
                string n = e.GetAttribute("name");
                switch (e.name)
                {
                    case "controller": controllers.Add(new Controller(n, e.GetAttributeInt("pages"))); continue;
                    case "transition": transitions.Add(new Transition(n, e.GetAttributeFloat("time"))); continue;
                }
                GObject child = e.name switch
                {
                    "button" => new GButton(),
                    "component" => new GComponent(),
                    "text" => new GTextField(),
                    "list" => new GList { defaultItem = e.GetAttribute("item"), selectionController = GetController(e.GetAttribute("selectionController") ?? "") },
                    "loader" => new GLoader(),
                    "graph" => new GGraph(),
                    _ => throw new Exception("Unknown view element " + e.name),
                };
                child.name = n;
                child.text = e.GetAttribute("text") ?? child.text;
                if (child is GComponent com)
                {
                    com.package = package;
                    com.ConstructFromXML(e);
                }
                AddChild(child);
            }
        }

        public override void Dispose()
        {
            foreach (GObject child in children.ToArray()) child.Dispose();
            base.Dispose();
        }
    }

    public class GButton : GComponent
    {
        public string title { get; set; }
        public bool selected { get; set; }
        public override string text { get => title; set => title = value; }
        public override string icon { get; set; }
    }

    public class GTextField : GObject { }

    public class GLoader : GObject
    {
        /// <summary>
        /// Setting url loads nothing here, while FairyGUI's loader fetches and shows the item at
        /// that address.
        /// </summary>
        public string url { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public class GGraph : GObject
    {
        public GoWrapper nativeObject { get; private set; }

        public void SetNativeObject(GoWrapper wrapper) => nativeObject = wrapper;

        /// <summary>As in FairyGUI, the wrapped GameObject goes with the graph.</summary>
        public override void Dispose()
        {
            if (nativeObject != null && nativeObject.wrapTarget) UnityEngine.Object.Destroy(nativeObject.wrapTarget);
            base.Dispose();
        }
    }

    public class GoWrapper
    {
        public GameObject wrapTarget { get; set; }
    }

    public class GList : GComponent
    {
        internal string defaultItem;
        internal Controller selectionController;
        public ListItemRenderer itemRenderer;
        /// <summary>Every item is built here, so a virtual list is a plain one.</summary>
        public void SetVirtual() { }

        /// <summary>Makes that many items of the list's default item, then renders each.</summary>
        public int numItems
        {
            get => numChildren;
            set
            {
                while (numChildren > value) GetChildAt(numChildren - 1).Dispose();
                while (numChildren < value) AddChild(package.CreateItem(defaultItem));
                RefreshVirtualList();
            }
        }

        public void RefreshVirtualList()
        {
            for (int i = 0; i < numChildren; i++) itemRenderer?.Invoke(i, GetChildAt(i));
        }

        /// <summary>Selects an item; the selection controller follows to the same page.</summary>
        public void AddSelection(int index, bool scrollItToView)
        {
            // Only the controller moves here: no item is marked selected and scrollItToView is
            // ignored. FairyGUI sets the chosen item button's selected flag and can scroll to it.
            if (selectionController != null) selectionController.selectedIndex = index;
        }
    }
}
