/*
 * Analyses the output of the AudioSource on its own GameObject. Spectrum, raw samples and their
 * RMS are read lazily on first access in a frame and cached until LateUpdate marks them stale.
 * Update smooths RMS into FilteredRMS, rising faster than it falls, and keeps the source pitch
 * equal to Time.timeScale.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class MusicObserver : Singleton<MusicObserver>
{
	/// <summary>
	/// Both buffers have this length; GetSpectrumData needs a power of two, which 1024 is.
	/// </summary>
	public const int kNumberOfSamples = 1024;

	private AudioSource _audioSource;

	private bool _needsRefreshSpectrum;
	private float[] _spectrum;

	private bool _needsRefreshSamples;
	private float[] _samples;

	private bool _needsRefreshRMS;
	private float _RMS;
	private float _filteredRMS;

	public float[] Spectrum
	{
		get
		{
			if (_needsRefreshSpectrum)
			{
				_audioSource.GetSpectrumData(_spectrum, 0, FFTWindow.Triangle);
				_needsRefreshSpectrum = false;
			}

			return _spectrum;
		}
	}

	public float[] Samples
	{
		get
		{
			if (_needsRefreshSamples)
			{
				_audioSource.GetOutputData(_samples, 0);
				_needsRefreshSamples = false;
			}

			return _samples;
		}
	}

	public float RMS
	{
		get
		{
			if (_needsRefreshRMS)
			{
				_RMS = 0f;

				var samples = Samples;

				for (var i = 0; i < kNumberOfSamples; i++)
				    _RMS += samples[i] * samples[i];

				// Root of the mean square: if every sample is 0.5, the sum is 256 and the RMS is
				// 0.5.
				_RMS = Mathf.Sqrt(_RMS / kNumberOfSamples);

				_needsRefreshRMS = false;
			}

			return _RMS;
		}
	}

	public float FilteredRMS
	{
		get { return _filteredRMS; }
	}

	private void Awake()
	{
		_audioSource = GetComponent<AudioSource>();

		_spectrum = new float[kNumberOfSamples];
		_samples = new float[kNumberOfSamples];
	}

	private void Update()
	{
		// The blend factor is 10 times deltaTime when rising and 4 times when falling; at a
		// deltaTime of 0.02, that closes 20% or 8% of the gap per frame.
		if (RMS > _filteredRMS)
			_filteredRMS = Mathf.Lerp(_filteredRMS, RMS, Time.deltaTime * 10f);
		else
			_filteredRMS = Mathf.Lerp(_filteredRMS, RMS, Time.deltaTime * 4f);

		_audioSource.pitch = Time.timeScale;
	}

	private void LateUpdate()
	{
		_needsRefreshSpectrum = true;
		_needsRefreshSamples = true;
		_needsRefreshRMS = true;
	}
}
