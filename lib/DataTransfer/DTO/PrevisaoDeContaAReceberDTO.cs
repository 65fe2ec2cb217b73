using System;
using System.Collections.Generic;

namespace DataTransfer.DTO
{
    public class PrevisaoDeContaAReceberDTO
    {
    }
}
