namespace VisioForge.Libs.Direct2D;

using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[ComImport, Guid("db6f6ddb-ac77-4e88-8253-819df9bbf140"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface ID3D11Device
{
    /// <summary>Creates a buffer.</summary>
    [PreserveSig]
    HRESULT CreateBuffer(nint pDesc, nint pInitialData, out nint ppBuffer);

    /// <summary>Creates a 1D texture.</summary>
    [PreserveSig]
    HRESULT CreateTexture1D(nint pDesc, nint pInitialData, out nint ppTexture1D);

    /// <summary>Creates a 2D texture.</summary>
    [PreserveSig]
    HRESULT CreateTexture2D(ref D3D11_TEXTURE2D_DESC pDesc, nint pInitialData, out nint ppTexture2D);

    /// <summary>Creates a 3D texture.</summary>
    [PreserveSig]
    HRESULT CreateTexture3D(nint pDesc, nint pInitialData, out nint ppTexture3D);

    /// <summary>Creates a shader-resource view.</summary>
    [PreserveSig]
    HRESULT CreateShaderResourceView(nint pResource, nint pDesc, out nint ppSRView);

    /// <summary>Creates an unordered-access view.</summary>
    [PreserveSig]
    HRESULT CreateUnorderedAccessView(nint pResource, nint pDesc, out nint ppUAView);

    /// <summary>Creates a render-target view.</summary>
    [PreserveSig]
    HRESULT CreateRenderTargetView(nint pResource, nint pDesc, out nint ppRTView);

    /// <summary>Creates a depth-stencil view.</summary>
    [PreserveSig]
    HRESULT CreateDepthStencilView(nint pResource, nint pDesc, out nint ppDepthStencilView);

    /// <summary>Creates an input-layout object.</summary>
    [PreserveSig]
    HRESULT CreateInputLayout(nint pInputElementDescs, uint NumElements, nint pShaderBytecodeWithInputSignature, nint BytecodeLength, out nint ppInputLayout);

    /// <summary>Creates a vertex-shader object.</summary>
    [PreserveSig]
    HRESULT CreateVertexShader(nint pShaderBytecode, nint BytecodeLength, nint pClassLinkage, out nint ppVertexShader);

    /// <summary>Creates a geometry-shader object.</summary>
    [PreserveSig]
    HRESULT CreateGeometryShader(nint pShaderBytecode, nint BytecodeLength, nint pClassLinkage, out nint ppGeometryShader);

    /// <summary>Creates a geometry-shader object that can write to streaming buffers.</summary>
    [PreserveSig]
    HRESULT CreateGeometryShaderWithStreamOutput(nint pShaderBytecode, nint BytecodeLength, nint pSODeclaration, uint NumEntries, nint pBufferStrides, uint NumStrides, uint RasterizedStream, nint pClassLinkage, out nint ppGeometryShader);

    /// <summary>Creates a pixel-shader object.</summary>
    [PreserveSig]
    HRESULT CreatePixelShader(nint pShaderBytecode, nint BytecodeLength, nint pClassLinkage, out nint ppPixelShader);

    /// <summary>Creates a hull-shader object.</summary>
    [PreserveSig]
    HRESULT CreateHullShader(nint pShaderBytecode, nint BytecodeLength, nint pClassLinkage, out nint ppHullShader);

    /// <summary>Creates a domain-shader object.</summary>
    [PreserveSig]
    HRESULT CreateDomainShader(nint pShaderBytecode, nint BytecodeLength, nint pClassLinkage, out nint ppDomainShader);

    /// <summary>Creates a compute-shader object.</summary>
    [PreserveSig]
    HRESULT CreateComputeShader(nint pShaderBytecode, nint BytecodeLength, nint pClassLinkage, out nint ppComputeShader);

    /// <summary>Creates a class-linkage object.</summary>
    [PreserveSig]
    HRESULT CreateClassLinkage(out nint ppLinkage);

    /// <summary>Creates a blend-state object.</summary>
    [PreserveSig]
    HRESULT CreateBlendState(nint pBlendStateDesc, out nint ppBlendState);

    /// <summary>Creates a depth-stencil state.</summary>
    [PreserveSig]
    HRESULT CreateDepthStencilState(nint pDepthStencilDesc, out nint ppDepthStencilState);

    /// <summary>Creates a rasterizer-state object.</summary>
    [PreserveSig]
    HRESULT CreateRasterizerState(nint pRasterizerDesc, out nint ppRasterizerState);

    /// <summary>Creates a sampler-state object.</summary>
    [PreserveSig]
    HRESULT CreateSamplerState(nint pSamplerDesc, out nint ppSamplerState);

    /// <summary>Creates a query object.</summary>
    [PreserveSig]
    HRESULT CreateQuery(nint pQueryDesc, out nint ppQuery);

    /// <summary>Creates a predicate.</summary>
    [PreserveSig]
    HRESULT CreatePredicate(nint pPredicateDesc, out nint ppPredicate);

    /// <summary>Creates a counter object.</summary>
    [PreserveSig]
    HRESULT CreateCounter(nint pCounterDesc, out nint ppCounter);

    /// <summary>Creates a deferred context.</summary>
    [PreserveSig]
    HRESULT CreateDeferredContext(uint ContextFlags, out nint ppDeferredContext);

    /// <summary>Opens a shared resource by handle.</summary>
    [PreserveSig]
    HRESULT OpenSharedResource(nint hResource, [MarshalAs(UnmanagedType.LPStruct)] Guid ReturnedInterface, out nint ppResource);

    /// <summary>Gets the support of the device for a given format.</summary>
    [PreserveSig]
    HRESULT CheckFormatSupport(DXGI_FORMAT Format, out uint pFormatSupport);

    /// <summary>Gets the number of quality level(s) available for a given format and sample count.</summary>
    [PreserveSig]
    HRESULT CheckMultisampleQualityLevels(DXGI_FORMAT Format, uint SampleCount, out uint pNumQualityLevels);

    /// <summary>Gets the characteristics of a counter.</summary>
    [PreserveSig]
    void CheckCounterInfo(nint pCounterInfo);

    /// <summary>Gets information about the specified counter.</summary>
    [PreserveSig]
    HRESULT CheckCounter(nint pDesc, out uint pType, out uint pActiveCounters, nint szName, nint pNameLength, nint szUnits, nint pUnitsLength, nint szDescription, nint pDescriptionLength);

    /// <summary>Gets the feature support of the current graphics driver.</summary>
    [PreserveSig]
    HRESULT CheckFeatureSupport(uint Feature, nint pFeatureSupportData, uint FeatureSupportDataSize);

    /// <summary>Gets application-defined data from a device.</summary>
    [PreserveSig]
    HRESULT GetPrivateData([MarshalAs(UnmanagedType.LPStruct)] Guid guid, ref uint pDataSize, nint pData);

    /// <summary>Sets application-defined data to a device and associates that data with an application-defined GUID.</summary>
    [PreserveSig]
    HRESULT SetPrivateData([MarshalAs(UnmanagedType.LPStruct)] Guid guid, uint DataSize, nint pData);

    /// <summary>Associates an <c>IUnknown</c> interface with data that belongs to a device.</summary>
    [PreserveSig]
    HRESULT SetPrivateDataInterface([MarshalAs(UnmanagedType.LPStruct)] Guid guid, [MarshalAs(UnmanagedType.IUnknown)] object pData);

    /// <summary>Gets the feature level of the device.</summary>
    [PreserveSig]
    D3D_FEATURE_LEVEL GetFeatureLevel();

    /// <summary>Gets the creation flags of the device.</summary>
    [PreserveSig]
    uint GetCreationFlags();

    /// <summary>Gets the reason the device was removed.</summary>
    [PreserveSig]
    HRESULT GetDeviceRemovedReason();

    /// <summary>Gets the immediate context of the device.</summary>
    [PreserveSig]
    void GetImmediateContext(out nint ppImmediateContext);

    /// <summary>Sets exception-mode flags.</summary>
    [PreserveSig]
    HRESULT SetExceptionMode(uint RaiseFlags);

    /// <summary>Gets exception-mode flags.</summary>
    [PreserveSig]
    uint GetExceptionMode();
}
