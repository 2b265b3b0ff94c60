// Stand-in for the CAD library's drawing layer (devDept.Eyeshot.Layer): name, colour, visibility and line type.
using System.Drawing;

namespace devDept.Eyeshot
{
    public class Layer
    {
        public Layer(string name)
        {
            Name = name;
        }

        public Layer(string name, Color color) : this(name)
        {
            Color = color;
        }

        public string Name { get; set; }
        public Color Color { get; set; } = Color.Black;
        public bool Visible { get; set; } = true;
        public string LineTypeName { get; set; }
        public float LineWeight { get; set; } = 1;
    }
}
