using System;
using System.Collections.Generic;

namespace Constants.VO
{
    public class PaisVO
    {
        public string Brasil { get; set; }
    }
}
