/*
 * Checks that XMLOADER turns a cutscene XML document into a CutScene object graph and back. The
 * sample is read and every field checked; it is then written out, read again and checked again,
 * and a second write must match the first text exactly. Each Accion_ element is expected to become
 * an object of the type with the same name.
 */
using UnityEngine;
using Xunit;

public class XmlCutSceneTests
{
	/// <summary>
	/// The sample covers attributes, nested vector and quaternion elements, text-content elements
	/// and both state types.
	/// </summary>
	const string Xml = @"<?xml version=""1.0""?>
<CUTSCENE name=""puerta"" startState=""1"">
  <STATES>
    <STATE id=""0"" type=""STATIC"">
      <ACCIONES>
        <Accion_CANCELABLE id=""0"" cancelable=""true"" state=""1"" />
        <Accion_CAMERAPOS id=""1"">
          <POSITION><x>1</x><y>2.5</y><z>-3</z></POSITION>
          <ROTATION><x>0</x><y>0.5</y><z>0</z><w>0.8660254</w></ROTATION>
        </Accion_CAMERAPOS>
        <Accion_SUBTITLE id=""2""><LINE1SP>Hola</LINE1SP><LINE1EN>Hello</LINE1EN></Accion_SUBTITLE>
        <Accion_WAIT id=""3"" time=""2"" />
      </ACCIONES>
    </STATE>
    <STATE id=""1"" type=""DINAMIC"">
      <ACCIONES>
        <Accion_NPCTALK id=""0"" npcName=""Enano"" indexTalk=""2"" animationName=""hablar"" blending=""0.3"" />
        <Accion_STATECHANGE id=""1"" state=""0"" />
      </ACCIONES>
    </STATE>
  </STATES>
</CUTSCENE>";

	static CutScene Read(string xml)
	{
		return XMLOADER.DeserializeObject(xml, typeof(CutScene)) as CutScene;
	}

	static void Check(CutScene cs)
	{
		Assert.Equal("puerta", cs.name);
		// The startState attribute is expected to surface as currentState, so the scene starts in
		// state 1, the DINAMIC one.
		Assert.Equal(1, cs.currentState);
		Assert.Equal(2, cs.state.Length);
		CutState s0 = cs.state[0], s1 = cs.state[1];
		Assert.Equal(CutState.Type.STATIC, s0.type);
		Assert.Equal(CutState.Type.DINAMIC, s1.type);
		Assert.Equal(4, s0.accion.Length);
		Assert.Equal(2, s1.accion.Length);

		Accion_CANCELABLE can = Assert.IsType<Accion_CANCELABLE>(s0.accion[0]);
		Assert.True(can.cancelable);
		Assert.Equal(1, can.state);
		Accion_CAMERAPOS pos = Assert.IsType<Accion_CAMERAPOS>(s0.accion[1]);
		Assert.Equal(1, pos.id);
		Assert.Equal(new[] { 1f, 2.5f, -3f }, new[] { pos.position.x, pos.position.y, pos.position.z });
		Assert.Equal(new[] { 0f, 0.5f, 0f, 0.8660254f }, new[] { pos.rotation.x, pos.rotation.y, pos.rotation.z, pos.rotation.w });
		Accion_SUBTITLE sub = Assert.IsType<Accion_SUBTITLE>(s0.accion[2]);
		Assert.Equal("Hola", sub.line1sp);
		Assert.Equal("Hello", sub.line1en);
		// LINE2SP is absent from the XML, so this field must stay null rather than become an empty
		// string.
		Assert.Null(sub.line2sp);
		Accion_WAIT wait = Assert.IsType<Accion_WAIT>(s0.accion[3]);
		Assert.Equal(3, wait.id);
		Assert.Equal(2f, wait.time);

		Accion_NPCTALK talk = Assert.IsType<Accion_NPCTALK>(s1.accion[0]);
		Assert.Equal("Enano", talk.npcName);
		Assert.Equal(2, talk.indexTalk);
		Assert.Equal("hablar", talk.animationName);
		// Exact float comparison passes only if parsing "0.3" yields the same float as the literal
		// 0.3f.
		Assert.Equal(0.3f, talk.blending);
		Assert.Equal(0, Assert.IsType<Accion_STATECHANGE>(s1.accion[1]).state);
	}

	[Fact]
	public void ReadsCutSceneAndWritesItBack()
	{
		CutScene cs = Read(Xml);
		Check(cs);

		string written = XMLOADER.SerializeObject(cs, typeof(CutScene));
		// The serializer must write time 2 without a decimal part, in the same attribute order and
		// self-closing form as the input.
		Assert.Contains("<Accion_WAIT id=\"3\" time=\"2\" />", written);
		Check(Read(written));
		// Writing again after a re-read must change nothing, which shows the round trip is stable.
		Assert.Equal(written, XMLOADER.SerializeObject(Read(written), typeof(CutScene)));
	}
}
