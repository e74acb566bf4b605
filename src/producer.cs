/*
 * Data holders for the picker: a Producer owns its Models, and each Model lists its extras.
 */
using System.Collections.Generic;
using System.Web;

namespace Ex._01
{
    public class Producer
    {
        public string Name { get; set; }
        public List<Model> Models { get; set; }
    }

    public class Model
    {
        public string Name { get; set; }
        public List<string> extra { get; set; }
    }
}
