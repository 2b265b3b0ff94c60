/*
 * Lists DXF files for an ORDFixtureType as value-display pairs and gives the fixture folder.
 */
using System.Collections.Generic;
using Falcon.Core.Entities;

namespace Falcon.Core.ORD
{
    public interface IProvideFixtureDXFFiles
    {
        List<ValueDisplayPair> GetDXFFiles(ORDFixtureType fixtureType);

        string GetFixtureFolder();
    }
}
